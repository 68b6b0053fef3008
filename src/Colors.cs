using SYSALIN.Ship.Object;
using UnityEngine;

/// <summary>
/// The UI's colours for item rarities.
/// </summary>
public static class Colors
{
    public static readonly Color Common = new Color(0.85f, 0.85f, 0.85f, 1f);
    public static readonly Color Uncommon = new Color(0.35f, 0.8f, 0.35f, 1f);
    public static readonly Color Rare = new Color(0.3f, 0.55f, 1f, 1f);
    public static readonly Color Epic = new Color(0.65f, 0.35f, 0.95f, 1f);
    public static readonly Color Mythic = new Color(0.95f, 0.3f, 0.45f, 1f);
    public static readonly Color Legendary = new Color(1f, 0.65f, 0.15f, 1f);

    public static Color ReturnColorFromRarity(RarityType rarity)
    {
        switch (rarity)
        {
            case RarityType.Common: return Common;
            case RarityType.Uncommon: return Uncommon;
            case RarityType.Rare: return Rare;
            case RarityType.Epic: return Epic;
            case RarityType.Mythic: return Mythic;
            case RarityType.Legendary: return Legendary;
            default: return Color.white;
        }
    }
}
