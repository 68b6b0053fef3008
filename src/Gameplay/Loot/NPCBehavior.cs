using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// The loot side of an NPC: its faction's agent data (what it drops on death), the loot areas
    /// it carries and whether their loot has been spawned.
    /// </summary>
    public class NPCBehavior : MonoBehaviour
    {
        /// <summary>
        /// The faction agent data this NPC drops its loot by.
        /// </summary>
        [SerializeField]
        public NpcAgentDataRef npcAgentData = new NpcAgentDataRef();

        /// <summary>
        /// When set, the loot manager spawns the NPC's loot as soon as it enters the sector out of
        /// the players' sight.
        /// </summary>
        [SerializeField]
        public bool AreLootPreemptivelySpawned;

        public bool HasSpawnedLoot;

        /// <summary>
        /// The loot areas on this NPC, registered by each area as it spawns.
        /// </summary>
        [NonSerialized]
        public List<LootArea> registeredLootAreas = new List<LootArea>();

        /// <summary>
        /// Spawns the loot of every loot area on the NPC, once.
        /// </summary>
        public void SpawnLoot()
        {
            if (HasSpawnedLoot)
            {
                return;
            }

            HasSpawnedLoot = true;
            foreach (LootArea area in GetComponentsInChildren<LootArea>())
            {
                if (!registeredLootAreas.Contains(area))
                {
                    registeredLootAreas.Add(area);
                }

                area.SpawnLoot();
            }
        }
    }

    /// <summary>
    /// A reference to an NPC agent data; Value is the data.
    /// </summary>
    [Serializable]
    public class NpcAgentDataRef
    {
        [SerializeField]
        public NpcAgentData data = new NpcAgentData();

        public NpcAgentData Value => data;
    }

    /// <summary>
    /// A faction's settings for its NPCs' death loot; LootOnDeathDropper merges them with its own.
    /// </summary>
    [Serializable]
    public class NpcAgentData
    {
        public bool spawnsLootFromSectorTable;
        public bool spawnsLootFromCustomTables;
        public List<LootTable> lootTables = new List<LootTable>();
        public List<LootRollConfig> lootTablesRolls = new List<LootRollConfig>();
        public bool spawnPredefinedItems;

        /// <summary>
        /// The item spawned when spawnPredefinedItems is set; null for none.
        /// </summary>
        public GUIDUnion? predefinedItemsToSpawn;
        public int predefinedItemsSpawnAmount = 1;
    }
}
