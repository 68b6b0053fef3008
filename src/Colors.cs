/*
 * Maps an item rarity to the UI palette color that shows it.
 */
using SYSALIN.Ship.Object;
using UnityEngine;

/// <summary>
/// The UI's colours for item rarities, from the shared UI palette.
/// </summary>
public static class Colors
{
    /// <summary>
    /// Uncommon takes the palette's light green rather than a rarity entry, Mythic shares Special's
    /// color, and any value not listed falls back to white.
    /// </summary>
    public static Color ReturnColorFromRarity(RarityType rarity)
    {
        switch (rarity)
        {
            case RarityType.Common: return UIColors.RARITY_COMMON;
            case RarityType.Uncommon: return UIColors.LIGHT_GREEN;
            case RarityType.Rare: return UIColors.RARITY_RARE;
            case RarityType.Epic: return UIColors.RARITY_EPIC;
            case RarityType.Legendary: return UIColors.RARITY_LEGENDARY;
            case RarityType.Mythic:
            case RarityType.Special: return UIColors.RARITY_SPECIAL;
            default: return UIColors.WHITE;
        }
    }
}
