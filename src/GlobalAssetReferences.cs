using UnityEngine;

/// <summary>
/// Assets that the game's code uses from anywhere, set once and read by their users.
/// </summary>
public class GlobalAssetReferences
{
    public static GlobalAssetReferences Instance { get; } = new GlobalAssetReferences();

    /// <summary>
    /// The flashing HUD effect shown when the ship is damaged.
    /// </summary>
    public GameObject FlashyDamagedHudAlert;
}
