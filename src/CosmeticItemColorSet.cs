using UnityEngine;

/// <summary>
/// The colour set of a cosmetic item, with the rarity whose twinkle effect it shows.
/// </summary>
public class CosmeticItemColorSet : MonoBehaviour
{
    /// <summary>
    /// The rarity name of the twinkle effect (the end of its prefab's name).
    /// </summary>
    [SerializeField] public string twinkleRarity = "Available";
}
