using System.Collections.Generic;
using Gameplay.Loot;

/// <summary>
/// CraftableItemRef in the loot code: its header for the loot trace, and the rarity the current
/// sector's loot lists hold it under.
/// </summary>
public partial class CraftableItemRef
{
    /// <summary>
    /// The item's name and rarity, as the loot trace prints them.
    /// </summary>
    public CraftableItemHeader Header => new CraftableItemHeader(this);

    /// <summary>
    /// The rarity list of the current sector that holds this item; Common when none does.
    /// </summary>
    public LootRarities LootRarity
    {
        get
        {
            LootManager manager = LootManager.Instance;
            if (manager != null)
            {
                foreach (KeyValuePair<LootRarities, List<CraftableItemRef>> pair in manager.CurrentSectorLootLists)
                {
                    if (pair.Value != null && pair.Value.Contains(this))
                    {
                        return pair.Key;
                    }
                }
            }

            return LootRarities.Common;
        }
    }
}

/// <summary>
/// The header of a craftable item: its name and rarity.
/// </summary>
public class CraftableItemHeader
{
    public readonly string Name;
    public readonly ResourceAssets.ItemRarity Rarity;

    public CraftableItemHeader(CraftableItemRef item)
    {
        Name = item != null ? item.Name : string.Empty;
        Rarity = item?.Rarity;
    }

    public override string ToString()
    {
        return Rarity != null ? $"{Name} ({Rarity})" : Name;
    }
}
