using System.Collections.Generic;
using System.Linq;

namespace Gameplay.Loot
{
    /// <summary>
    /// LootArea's loot from the current sector: the sector's area loot setup for areas that author
    /// none, and the rolls made against a setup's tables.
    /// </summary>
    public partial class LootArea
    {
        /// <summary>
        /// The current sector's area loot setup and its rolls. With fallbackToDeathLoot, a sector
        /// without one lends its death loot table and rolls instead. False when there is neither.
        /// </summary>
        public static bool TryGetLootTableForCurrentSector(bool fallbackToDeathLoot, out AreaLootSetup areaLootSetup, out List<LootRollConfig> rollConfigs)
        {
            CompiledSectorSettings settings = GameSession.Instance?.ActiveSector?.CompiledSectorData?.Settings;
            areaLootSetup = settings?.areaLootSetup;
            if (areaLootSetup == null && fallbackToDeathLoot && settings?.deathLootTable != null)
            {
                areaLootSetup = new AreaLootSetup
                {
                    LootTable = settings.deathLootTable,
                    LootRollConfigs = settings.deathLootRollConfigs ?? new List<LootRollConfig>()
                };
            }

            rollConfigs = areaLootSetup?.LootRollConfigs;
            return areaLootSetup != null;
        }

        /// <summary>
        /// Rolls each of the setup's roll configs RollCount times; each successful roll takes one
        /// entry of its rarity (without an active limiter) from the setup's tables, picked with the
        /// seed. successfulRolls lists the configs of the rolls that gave an entry.
        /// </summary>
        public static List<LootTableEntry> GetLootToSpawn(AreaLootSetup areaLootSetup, int seed, out List<LootRollConfig> successfulRolls)
        {
            var loot = new List<LootTableEntry>();
            successfulRolls = new List<LootRollConfig>();
            if (areaLootSetup?.LootRollConfigs == null)
            {
                return loot;
            }

            var random = new System.Random(seed);
            List<LootTableEntry> entries = areaLootSetup.Tables
                .Where(table => table != null && table.Loot != null)
                .SelectMany(table => table.Loot)
                .ToList();

            foreach (LootRollConfig rollConfig in areaLootSetup.LootRollConfigs)
            {
                for (int roll = 0; roll < System.Math.Max(1, rollConfig.RollCount); roll++)
                {
                    if (!rollConfig.AttemptRoll())
                    {
                        continue;
                    }

                    List<LootTableEntry> candidates = entries
                        .Where(entry => entry != null && entry.LootRarity == rollConfig.Rarity
                                        && (entry.LootSpawnLimiters == null || !entry.HasLimiterActive()))
                        .ToList();
                    if (candidates.Count == 0)
                    {
                        continue;
                    }

                    loot.Add(candidates[random.Next(candidates.Count)]);
                    successfulRolls.Add(rollConfig);
                }
            }

            return loot;
        }
    }
}
