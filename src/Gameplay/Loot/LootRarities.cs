/*
 * Rarity flags, one bit each, so a single mask can hold several rarities.
 */
using System;

namespace Gameplay.Loot
{
    [FlagsAttribute]
    public enum LootRarities
    {
        Common = 1,
        Rare = 2,
        Epic = 4,
        Legendary = 8,
        Special = 16,
        UNCOMMON = 32,
        REMARKABLE = 64,
        LORE = 128,
        EXOTIC = 256
    }
}
