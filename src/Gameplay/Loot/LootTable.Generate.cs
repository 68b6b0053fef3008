using System.Collections.Generic;
using ResourceAssets;

namespace Gameplay.Loot
{
    public partial class LootTable
    {
        /// <summary>
        /// The items the entries give: each entry's item as many times as its amount, leaving out
        /// entries with an active spawn limiter and entries without an item.
        /// </summary>
        public static List<CraftableItemRef> GenerateLoot(List<LootTableEntry> entries)
        {
            var loot = new List<CraftableItemRef>();
            if (entries == null)
            {
                return loot;
            }

            foreach (var entry in entries)
            {
                if (entry == null || entry.ItemRef == null || (entry.LootSpawnLimiters != null && entry.HasLimiterActive()))
                {
                    continue;
                }

                for (int i = 0; i < entry.Amount; i++)
                {
                    loot.Add(entry.ItemRef);
                }
            }

            return loot;
        }
    }
}
