using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Game.Scenarios.Actions;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// SpawnUtils' position searches: whether a point is free, and the freest point in the sphere
    /// around a handle's reference point.
    /// </summary>
    public static partial class SpawnUtils
    {
        /// <summary>
        /// True when the point lies on a blocked cell of the handle's sector, or closer than the
        /// distribution's minimum distance to a point already taken.
        /// </summary>
        public static bool IsBlocked(SpawnHandle handle, Vector3 position)
        {
            if (handle.SessionSector != null && handle.SessionSector.Grid.GetBlockedCell(position) != null)
            {
                return true;
            }
            float minDistance = handle.distributionSettings.minimumDistanceBetweenObjects;
            foreach (var taken in handle.TakenPositions)
            {
                if ((taken - position).sqrMagnitude < minDistance * minDistance)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Of as many random points in the distribution sphere as the quality asks, the free one
        /// farthest from the entries and taken points; the reference point when none is free.
        /// </summary>
        public static Vector3 GetPositionSphere(SpawnHandle handle, List<SpawnEntry> spawnEntries, DistributionQuality quality)
        {
            Vector3 center = handle.ReferenceCoordinates;
            float radius = handle.distributionSettings.distributionRadius;
            Vector3 best = center;
            float bestDistance = -1f;
            for (int i = 0; i < (int)quality; i++)
            {
                Vector3 candidate = center + UnityEngine.Random.insideUnitSphere * radius;
                if (IsBlocked(handle, candidate))
                {
                    continue;
                }
                float nearest = float.MaxValue;
                foreach (var entry in spawnEntries)
                {
                    nearest = Mathf.Min(nearest, (entry.position - candidate).sqrMagnitude);
                }
                foreach (var taken in handle.TakenPositions)
                {
                    nearest = Mathf.Min(nearest, (taken - candidate).sqrMagnitude);
                }
                if (nearest > bestDistance)
                {
                    bestDistance = nearest;
                    best = candidate;
                }
            }
            return best;
        }

        /// <summary>
        /// The positions for a group of an object group: its copies spread by the handle's
        /// distribution.
        /// </summary>
        public static List<Vector3> GetSpawnPositions(CsObjectGroup.CsSpawnGroup spawnGroup, SpawnHandle handle)
        {
            var setup = new SpawnSetup
            {
                distributionSettings = handle.distributionSettings,
                spawnScatterRadius = spawnGroup.spawnScatterRadius,
            };
            setup.spawns.Add(new SpawnSetup.Spawn(spawnGroup, spawnGroup.Amount));
            return GetSpawnPositions(setup, handle);
        }

        /// <summary>
        /// The positions for a spawner's entry group: every entry's copies spread by the handle's
        /// distribution.
        /// </summary>
        public static List<Vector3> GetSpawnPositions(Gameplay.NPC.AI.UnitEntry.SpawnerEntryGroup entryGroup, SpawnHandle handle)
        {
            var setup = new SpawnSetup { distributionSettings = handle.distributionSettings };
            if (entryGroup?.ObjectEntries != null)
            {
                foreach (var entry in entryGroup.ObjectEntries)
                {
                    setup.spawns.Add(new SpawnSetup.Spawn(entry.ObjectRef, entry.Amount));
                }
            }
            return GetSpawnPositions(setup, handle);
        }

        /// <summary>
        /// The largest side of the box, leaving out its height when ignoreY is set.
        /// </summary>
        public static float Largest(this Bounds bounds, bool ignoreY = false)
        {
            Vector3 size = bounds.size;
            float largest = Mathf.Max(size.x, size.z);
            return ignoreY ? largest : Mathf.Max(largest, size.y);
        }
    }
}
