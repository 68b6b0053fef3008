using System.Collections.Generic;
using Gameplay.NPC.AI;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// A spawn request as a spawner keeps it: the sector it targets, its range, and the unit
    /// entries waiting to spawn with the views of the units they spawned.
    /// </summary>
    public partial class SpawnHandle
    {
        public enum SpawnType
        {
            DEFAULT,
            WAVE,
        }

        /// <summary>
        /// A unit entry of this request and the view ids of the units it spawned.
        /// </summary>
        public class SpawnHandleEntry
        {
            public SpawnerUnitEntry entry;
            public readonly List<int> instanceIDs = new List<int>();
            public bool spawned;

            public SpawnHandleEntry(SpawnerUnitEntry entry)
            {
                this.entry = entry;
            }
        }

        public SpawnType spawnType;
        public string targetSectorTag;
        public float spawnRange;
        public readonly List<SpawnHandleEntry> spawnEntries = new List<SpawnHandleEntry>();

        /// <summary>
        /// Adds the entry unless one of its limiters holds it back; true when it was added.
        /// </summary>
        public bool AddSpawnUnitEntry(SpawnerUnitEntry unitEntry)
        {
            if (unitEntry == null || unitEntry.HasActiveLimiter())
            {
                return false;
            }
            spawnEntries.Add(new SpawnHandleEntry(unitEntry));
            return true;
        }

        /// <summary>
        /// Spawns the first entry not spawned yet through this handle, keeps the view ids of its
        /// units and has the entry track them; null when all have spawned.
        /// </summary>
        public SpawnerUnitEntry TryToSpawn()
        {
            foreach (var spawnEntry in spawnEntries)
            {
                if (!spawnEntry.spawned)
                {
                    spawnEntry.spawned = true;
                    var units = SpawnUtils.Spawn(spawnEntry.entry, this);
                    foreach (var unit in units)
                    {
                        if (unit != null && unit.photonView != null)
                        {
                            spawnEntry.instanceIDs.Add(unit.photonView.ViewID);
                        }
                    }
                    spawnEntry.entry.TrackSpawnedUnitEntry(units);
                    return spawnEntry.entry;
                }
            }
            return null;
        }

        public void Dispose()
        {
            spawnEntries.Clear();
            TakenPositions.Clear();
        }
    }
}
