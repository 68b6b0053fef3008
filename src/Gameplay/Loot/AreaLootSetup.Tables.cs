using System.Collections.Generic;

namespace Gameplay.Loot
{
    /// <summary>
    /// AreaLootSetup read as the loot areas walk it: its tables as a list, and the amount of loot its
    /// rolls give on average (for the trace).
    /// </summary>
    public partial class AreaLootSetup
    {
        /// <summary>
        /// The setup's tables: its one LootTable, or none.
        /// </summary>
        public List<LootTable> Tables => LootTable != null ? new List<LootTable> { LootTable } : new List<LootTable>();

        /// <summary>
        /// The amount of loot the rolls give on average (each roll count times its chance),
        /// rounded; the seed is only traced along.
        /// </summary>
        public int DebugGetLootToSpawnAmount(int seed)
        {
            float amount = 0f;
            if (LootRollConfigs != null)
            {
                foreach (LootRollConfig rollConfig in LootRollConfigs)
                {
                    amount += rollConfig.RollCount * UnityEngine.Mathf.Clamp01(rollConfig.ChanceToRollLoot / 100f);
                }
            }

            return UnityEngine.Mathf.RoundToInt(amount);
        }
    }
}
