using UnityEngine;

/// <summary>
/// The multiplayer game of this scene: whether the server's sector is ready for players.
/// </summary>
public class MultiplayerGameManager : MonoBehaviour
{
    /// <summary>
    /// The manager of the open scene; null while there is none.
    /// </summary>
    public static MultiplayerGameManager Instance { get; private set; }

    public bool ServerSectorReady;

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
