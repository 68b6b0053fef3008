using System;
using System.Collections.Generic;
using Gameplay.Loot;

namespace SYSALIN.Space
{
    /// <summary>
    /// OrbitObject's loot: the loot spawn locations on it and the spawner record it was made from,
    /// which its death dropper clears.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The loot spawn locations under this object, registered by their loot areas.
        /// </summary>
        [NonSerialized]
        public List<LootSpawnLocation> registeredLootLocations = new List<LootSpawnLocation>();

        /// <summary>
        /// The GUID of the spawner that made this object; default when no spawner did.
        /// </summary>
        [NonSerialized]
        public GUIDUnion spaceObjectSpawnerGuid;

        /// <summary>
        /// The index of this object among its spawner's spawns; -1 when no spawner made it.
        /// </summary>
        [NonSerialized]
        public int spawnerIndex = -1;

        /// <summary>
        /// Spawns the loot this object carries (its NPC loot areas), once.
        /// </summary>
        public void SpawnLoot()
        {
            NPCBehavior npcBehavior = Controller.NpcBehavior;
            if (npcBehavior != null)
            {
                npcBehavior.SpawnLoot();
            }
        }
    }
}
