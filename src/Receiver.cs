using UnityEngine;

/// <summary>
/// The scene's receiver of the local player: the object that holds the player once it has one.
/// </summary>
public class Receiver : MonoBehaviour
{
    public static Receiver Instance { get; private set; }

    /// <summary>
    /// The player this receiver serves; empty until one is given.
    /// </summary>
    public GameObject player;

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
