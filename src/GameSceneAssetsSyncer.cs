using UnityEngine;

/// <summary>
/// Keeps the game scene's shared objects in reach once they are loaded: the player's ship.
/// </summary>
public class GameSceneAssetsSyncer : MonoBehaviour
{
    public static GameSceneAssetsSyncer current { get; private set; }

    /// <summary>
    /// The ship the players fly in this scene; null until it is loaded.
    /// </summary>
    public Component PlayerShip;

    public void Awake()
    {
        current = this;
    }

    public void OnDestroy()
    {
        if (current == this)
        {
            current = null;
        }
    }
}
