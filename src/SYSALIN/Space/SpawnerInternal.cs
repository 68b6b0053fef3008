using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The record of what each space object spawner has out in the sector: per spawner GUID, its
    /// live spawns by index. A spawn's record is removed when it dies, so the spawner can refill.
    /// </summary>
    public static class SpawnerInternal
    {
        public static readonly Dictionary<GUIDUnion, Dictionary<int, OrbitObject>> SpawnerData = new Dictionary<GUIDUnion, Dictionary<int, OrbitObject>>();

        /// <summary>
        /// Objects whose spawn ended in death, by spawner GUID; a spawner reads how many it lost.
        /// </summary>
        public static readonly Dictionary<GUIDUnion, int> KilledCounts = new Dictionary<GUIDUnion, int>();

        public static void AddSpawnerData(GUIDUnion spawnerGuid, int spawnerIndex, OrbitObject spawned)
        {
            if (!SpawnerData.TryGetValue(spawnerGuid, out Dictionary<int, OrbitObject> spawns))
            {
                spawns = new Dictionary<int, OrbitObject>();
                SpawnerData[spawnerGuid] = spawns;
            }

            spawns[spawnerIndex] = spawned;
        }

        /// <summary>
        /// Removes the spawn's record (only when it still holds this object); killed counts the
        /// removal as a death.
        /// </summary>
        public static void RemoveSpawnerData(GUIDUnion spawnerGuid, int spawnerIndex, bool killed, OrbitObject spawned)
        {
            if (!SpawnerData.TryGetValue(spawnerGuid, out Dictionary<int, OrbitObject> spawns)
                || !spawns.TryGetValue(spawnerIndex, out OrbitObject recorded)
                || (spawned != null && recorded != null && recorded != spawned))
            {
                return;
            }

            spawns.Remove(spawnerIndex);
            if (spawns.Count == 0)
            {
                SpawnerData.Remove(spawnerGuid);
            }

            if (killed)
            {
                KilledCounts[spawnerGuid] = KilledCounts.TryGetValue(spawnerGuid, out int count) ? count + 1 : 1;
            }
        }
    }
}
