using UnityEngine;

/// <summary>
/// The local client's inventory; the HUD waits for it before it reads the character.
/// </summary>
public class ClientInventory : MonoBehaviour
{
    /// <summary>
    /// The inventory woken last; null before one wakes.
    /// </summary>
    public static ClientInventory Instance { get; private set; }

    public void Awake()
    {
        Instance = this;
    }
}
