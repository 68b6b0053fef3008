using System.Collections.Generic;

namespace Gameplay.Loot
{
    /// <summary>
    /// Rolls loot from roll configurations against the loot table in use.
    /// </summary>
    public static class LootHandler
    {
        /// <summary>
        /// The table the rolls draw their items from; with none, rolls yield nothing.
        /// </summary>
        public static LootTable DefaultLootTable { get; set; }

        /// <summary>
        /// For each configuration, RollCount rolls that each pass with its chance and then draw
        /// one item of its rarity; the draws are seeded by the space, so the same space yields
        /// the same loot.
        /// </summary>
        public static List<CraftableItemRef> GetCraftablesFromLootConfigList(List<LootRollConfig> rolls, string spaceName, int seed)
        {
            var items = new List<CraftableItemRef>();
            if (rolls == null || DefaultLootTable == null)
            {
                return items;
            }

            var supplier = new SeededRandomSupplier(spaceName, seed);
            foreach (LootRollConfig roll in rolls)
            {
                List<CraftableItemRef> candidates = DefaultLootTable.GetLootOfRarity(roll.Rarity);
                for (int i = 0; i < roll.RollCount; i++)
                {
                    bool passes = roll.ChanceToRollLoot >= 100f || supplier.NextDouble() * 100.0 < roll.ChanceToRollLoot;
                    if (passes && candidates.Count > 0)
                    {
                        items.Add(candidates[supplier.Next(0, candidates.Count)]);
                    }
                }
            }

            return items;
        }
    }
}
