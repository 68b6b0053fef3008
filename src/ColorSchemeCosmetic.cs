using UnityEngine;

[CreateAssetMenu(fileName = "PlayerColorPreset", menuName = "SYSALIN/Cosmetics/Player Color Preset")]
public partial class ColorSchemeCosmetic : SelfReferencingScriptableObject
{
    /// <summary>
    /// HDR and alpha are disabled, so only opaque standard-range colors can be picked.
    /// </summary>
    [ColorUsage(false, false)] public Color primary = default;
    [ColorUsage(false, false)] public Color secondary = default;
    [ColorUsage(false, false)] public Color tertiary = default;

    /// <summary>
    /// The prefab the scheme is shown on, one per ship rarity.
    /// </summary>
    public GameObject[] spawnPrefab = new GameObject[0];
}
