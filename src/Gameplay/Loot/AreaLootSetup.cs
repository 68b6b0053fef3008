/*
 * Pairs a loot table with a list of loot roll configurations.
 */
using System;
using System.Collections.Generic;

namespace Gameplay.Loot
{
    [Serializable]
    public partial class AreaLootSetup
    {
        public LootTable LootTable;
        public List<LootRollConfig> LootRollConfigs;
    }
}
