using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// The loot tables of the survivor mode, one per wave, sector and ascension level. The loaded
    /// table registers itself as Instance.
    /// </summary>
    [CreateAssetMenu(fileName = "SurvivorSessionLootDataTable", menuName = "CG/Data Tables/SurvivorSessionLootDataTable")]
    public class SurvivorSessionLootDataTable : ScriptableObject
    {
        public static SurvivorSessionLootDataTable Instance { get; set; }

        public List<SurvivorSessionLootData> Entries = new List<SurvivorSessionLootData>();

        public void OnEnable()
        {
            Instance = this;
        }

        /// <summary>
        /// The entry of this wave and sector with the highest ascension level not above the given
        /// one; false (and data null) when there is none.
        /// </summary>
        public bool TryGetSurvivorsLootTable(int waveIndex, int sectorIndex, int ascensionLevel, out SurvivorSessionLootData data)
        {
            data = null;
            foreach (SurvivorSessionLootData entry in Entries)
            {
                if (entry == null || entry.WaveIndex != waveIndex || entry.SectorIndex != sectorIndex || entry.AscensionLevel > ascensionLevel)
                {
                    continue;
                }

                if (data == null || entry.AscensionLevel > data.AscensionLevel)
                {
                    data = entry;
                }
            }

            return data != null;
        }
    }

    /// <summary>
    /// The loot table of one survivor wave in one sector from an ascension level up.
    /// </summary>
    [Serializable]
    public class SurvivorSessionLootData
    {
        public int WaveIndex;
        public int SectorIndex;
        public int AscensionLevel;
        public LootTable LootTable;
    }
}
