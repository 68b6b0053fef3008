/*
 * Creates game objects from spawn descriptions and chooses where they go. Most spawn paths first
 * ask a GetSpawnPositions overload for a list of points: stored positions, a layered circle, a
 * planar spiral, or the handle's own coordinates. They then create objects through
 * GenericObjectSpawner, move each one to its point plus a random scatter, and recompute its
 * terrain level. The shared SpawnHandle serves as the working cursor: spawning code moves it to
 * each point and reports displaced placements with isTakingUpSpace. Three of the group spawners
 * are lazy iterators, so no object exists until their result is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay.NPC.AI;
using SYSALIN.Space;
using ResourceAssets;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Input;
using SYSALIN.Objects;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using SYSALIN.Game.Scenarios.Actions;

namespace SYSALIN.Game.Scenarios
{
    public static partial class SpawnUtils
    {
        /// <summary>
        /// Pairs a candidate point with the object reference chosen for it while positions are
        /// computed; GetSpawnPositions returns only the positions.
        /// </summary>
        public struct SpawnEntry
        {
            public readonly CloneStarObjectRef objectRef;
            public readonly Vector3 position;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SpawnEntry(CloneStarObjectRef objectRef, Vector3 position)
            {
                this.objectRef = objectRef;
                this.position = position;
            }
        }

        /// <summary>
        /// Spawns the setup's entries across the points from GetSpawnPositions and returns every
        /// created object. Points are dealt out round-robin: with 3 spawns and 5 points, the points
        /// use spawns 0, 1, 2, 0, 1. Each point receives that spawn's amount of copies, so a spawn
        /// with amount 2 yields two objects around the same point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<OrbitObject> Spawn(SpawnSetup spawn, SpawnHandle handle)
        {
            // Any mode other than None counts as distributing, including values that
            // GetSpawnPositions has no case for; those return no points, so the loop below creates
            // nothing.
            bool shouldDistribute = !spawn.distributionSettings.distributionMode.Equals(DistributionMode.None);
            var spawnEntries = GetSpawnPositions(spawn, handle);

            // Without distribution, GetSpawnPositions yields one stored position per spawn, so
            // fewer points than spawns returns an empty list and nothing is spawned.
            if (!shouldDistribute && spawnEntries.Count < spawn.spawns.Count)
            {
                return new List<OrbitObject>();
            }

            var spawnedObjects = new List<OrbitObject>();
            int spawnEntryIdx = 0;

            foreach (var spawnEntry in spawnEntries)
            {
                // An invalid reference skips its point but still advances the index, so the next
                // point goes to the following spawn instead of retrying this one.
                if (!spawn.spawns[spawnEntryIdx].spawnReference.IsValidRef())
                {
                    spawnEntryIdx = (spawnEntryIdx + 1) % spawn.spawns.Count;
                    continue;
                }

                // An amount of 0 or below creates nothing at this point.
                for (int j = 0; j < spawn.spawns[spawnEntryIdx].amount; j++)
                {
                    // A unit-sphere direction times spawnScatterRadius; a radius of 0 gives a zero
                    // offset, so every copy starts from the same point.
                    var random = UnityEngine.Random.onUnitSphere * spawn.spawnScatterRadius;
                    // The handle is moved back to the entry before each copy, because the
                    // isTakingUpSpace update at the end of the previous copy can leave it
                    // elsewhere. finalPosition is then built from the handle's coordinates.
                    handle.SetPosition(spawnEntry, false);
                    ClientRequestSyncObject cloneStarObject = SpawnObject(spawn.spawns[spawnEntryIdx].spawnReference.GetRef(), handle, false) as ClientRequestSyncObject;
                    cloneStarObject?.KeepOriginalName(spawn.keepOriginalNames);
                    Vector3 finalPosition = handle.ReferenceCoordinates + random;
                    // The extra term depends on the handle's distribution mode, not the setup's.
                    // When the handle is not in None mode, the object's
                    // WorldVolumes.ExtentEncapsulating result for the scatter vector is added on
                    // top of the scatter.
                    finalPosition += handle.distributionSettings.distributionMode != DistributionMode.None
                        ? (Vector3)cloneStarObject.CraftWrapper.WorldVolumes.ExtentEncapsulating(random)
                        : default;

                    cloneStarObject.SetReferenceCoordinates(
                        finalPosition,
                        cloneStarObject.ReferenceRotation
                    );

                    // Recomputed after the move so the terrain level is taken at the final
                    // coordinates.
                    cloneStarObject.TerrainLevel = cloneStarObject.GetTerrainLevel();

                    // Only a displaced placement is reported to the handle as taking up space; an
                    // object left exactly on the handle's point does not mark it.
                    if (!Equals(finalPosition, handle.ReferenceCoordinates))
                    {
                        handle.SetPosition(finalPosition, isTakingUpSpace: true);
                    }

                    spawnedObjects.Add(cloneStarObject);
                }

                // The index advances per point, not per copy, so all copies at one point come from
                // the same spawn. GetSpawnPositions drops the references the distribution
                // functions picked per point, so this round-robin alone decides which spawn a
                // point gets.
                spawnEntryIdx = (spawnEntryIdx + 1) % spawn.spawns.Count;
            }

            return spawnedObjects;
        }

        /// <summary>
        /// Gives each object a JumpInController aimed at the handle's coordinates and rotation,
        /// starting BEHIND, and passes the object's IsSpawned flag to AddController. When the jump
        /// finishes, the object is added to its own sector through the session's
        /// PopularSectorFinder. The local function captures the foreach variable, which is fresh on
        /// each iteration, so every callback adds its own object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetJumpIn(List<OrbitObject> spawnedObjects, SpawnHandle handle)
        {
            foreach (OrbitObject obj in spawnedObjects)
            {
                var jumpInController = obj.Controller.AddController<JumpInController>(
                    new JumpInConfig(handle.ReferenceCoordinates, handle.ReferenceRotation, JumpInConfig.StartPosition.BEHIND),
                    obj.IsSpawned);

                jumpInController.OnJumpFinished(AddToSectorWhenArrived);

                void AddToSectorWhenArrived(JumpInController jic)
                {
                    GameSessionSectorManager.Instance.PopularSectorFinder.AddToSector(obj, obj.Sector, false);
                }
            }
        }

        /// <summary>
        /// Picks a single point for the handle. In None mode it returns the first entry with a
        /// valid reference, or Vector3.zero if there is none. In Circle or Sphere mode it returns a
        /// point from GetPositionSphere at HIGH quality. Any other mode returns Vector3.zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 GetPosition(SpawnHandle handle, List<SpawnEntry> spawnEntries)
        {
            switch (handle.distributionSettings.distributionMode)
            {
                case DistributionMode.None:
                    for (int i = 0; i < spawnEntries.Count; i++)
                    {
                        if (!spawnEntries[i].objectRef.IsValidRef) { continue; }
                        return spawnEntries[i].position;
                    }
                    return Vector3.zero;

                case DistributionMode.Circle:
                case DistributionMode.Sphere:
                    return GetPositionSphere(handle, spawnEntries, DistributionQuality.HIGH);

                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Dispatches on spawnType. A spawner entry group is spawned lazily but materialized here
        /// by ToList; an object reference yields a one-element list; an object group goes to
        /// SpawnGroup. Any other type returns an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<OrbitObject> Spawn(UnitEntry spawn, SpawnHandle handle)
        {
            if (spawn.spawnType.Equals(UnitEntry.UnitSpawnType.SpawnerEntryGroup))
            {
                return SpawnSpawnerEntryGroup(spawn.spawnerEntryGroup, handle).ToList();
            }
            else if (spawn.spawnType.Equals(UnitEntry.UnitSpawnType.ObjectRef))
            {
                return new List<OrbitObject>(1)
                {
                    SpawnObject(spawn.ObjectRef, handle),
                };
            }
            else if (spawn.spawnType.Equals(UnitEntry.UnitSpawnType.ObjectGroup))
            {
                return SpawnGroup(spawn.objectGroup, handle);
            }

            return new List<OrbitObject>(0);
        }

        /// <summary>
        /// Returns what GenericObjectSpawner.GetObject produces for the reference; the callers move
        /// the object afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OrbitObject SpawnObject(CloneStarObjectRef objectRef, SpawnHandle handle, bool useDistribution = false)
        {
            return GenericObjectSpawner.GetObject(objectRef);
        }

        /// <summary>
        /// None mode spawns every spawn group of the object group. Circle and Sphere spawn only
        /// SpawnGroups[0], distributed. Other modes return an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<OrbitObject> SpawnGroup(CsObjectGroup objectGroup, SpawnHandle handle)
        {
            switch (handle.distributionSettings.distributionMode)
            {
                case DistributionMode.None:
                    return SpawnGroupDeterministic(objectGroup, handle);

                case DistributionMode.Circle:
                case DistributionMode.Sphere:
                    return SpawnMultipleObjects(
                        objectGroup.SpawnGroups[0],
                        objectGroup.SpawnGroups[0].amount,
                        handle
                    ).ToList();

                default:
                    return new();
            }
        }

        /// <summary>
        /// Concatenates the objects of each spawn group in array order; enumerating each lazy
        /// sequence here is what actually creates the objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<OrbitObject> SpawnGroupDeterministic(CsObjectGroup objectGroup, SpawnHandle handle)
        {
            var spawnedObjects = new List<OrbitObject>();

            for (int i = 0; i < objectGroup.SpawnGroups.Length; i++)
            {
                foreach (var spawnedObj in SpawnMultipleObjectsDeterministic(objectGroup.SpawnGroups[i], objectGroup.SpawnGroups[i].amount, handle))
                {
                    spawnedObjects.Add(spawnedObj);
                }
            }

            return spawnedObjects;
        }

        /// <summary>
        /// Creates a fresh copy of the trigger object's own reference at the handle's coordinates
        /// and rotation. Studio-spawned objects go through CloneStarSpawner and all others through
        /// GameSpawner; the as-cast gives null if the result is not an OrbitObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OrbitObject RespawnObject(IOrbitObject triggerOrbitObject, SpawnHandle handle)
        {
            var prefabRef = triggerOrbitObject.CloneStarObjectRef;

            GenericObjectSpawner spawner = OrbitObject.IsDevelopmentStudioSpawned(triggerOrbitObject as OrbitObject) ? CloneStarSpawner.Instance : GameSpawner.Instance;
            return spawner.SpawnByGUID(prefabRef, handle.ReferenceCoordinates, handle.ReferenceRotation) as OrbitObject;
        }

        /// <summary>
        /// Lazily spawns one object per computed point, so the count of objects equals the count of
        /// points GetSpawnPositions returns. Objects are created and the handle is moved only as
        /// the caller enumerates; stopping early leaves the remaining points empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<OrbitObject> SpawnMultipleObjects(CsObjectGroup.CsSpawnGroup spawnGroup, int amount, SpawnHandle handle)
        {
            var spawnEntries = GetSpawnPositions(spawnGroup, handle);

            for (int i = 0; i < spawnEntries.Count; i++)
            {
                // The reference is the same on every pass, so an invalid one ends the sequence
                // before any object is created.
                if (!spawnGroup.objectRef.IsValidRef) { yield break; }

                OrbitObject originalSpawnedObject = SpawnObject(spawnGroup.objectRef, handle, true);
                OrbitObject spawnedObject = originalSpawnedObject;
                Vector3 scatterOffset = UnityEngine.Random.onUnitSphere * spawnGroup.spawnScatterRadius;

                Vector3 finalPosition = spawnEntries[i];
                // Applied only when the offset is non-zero; a spawnScatterRadius of 0 leaves the
                // object exactly on its point.
                if (scatterOffset.sqrMagnitude > 0) finalPosition += (Vector3)spawnedObject.CraftWrapper.WorldVolumes.ExtentEncapsulating(scatterOffset);
                spawnedObject.SetReferenceCoordinates(finalPosition, handle.ReferenceRotation);
                spawnedObject.TerrainLevel = spawnedObject.GetTerrainLevel();

                if (!Equals(finalPosition, handle.ReferenceCoordinates)) handle.SetPosition(finalPosition, isTakingUpSpace: true);
                yield return spawnedObject;
            }
        }

        /// <summary>
        /// Spawns one object per point like SpawnMultipleObjects, but moves the object only when
        /// the scatter offset is non-zero and never updates the handle. With a scatter radius of 0,
        /// each object keeps the position SpawnObject gave it and the computed point goes unused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<OrbitObject> SpawnMultipleObjectsDeterministic(CsObjectGroup.CsSpawnGroup spawnGroup, int amount, SpawnHandle handle)
        {
            var spawnEntries = GetSpawnPositions(spawnGroup, handle);

            for (int i = 0; i < spawnEntries.Count; i++)
            {
                if (!spawnGroup.objectRef.IsValidRef) { yield break; }

                var spawnedObject = SpawnObject(spawnGroup.objectRef, handle);

                Vector3 scatterOffset = UnityEngine.Random.onUnitSphere * spawnGroup.spawnScatterRadius;
                if (scatterOffset.sqrMagnitude > 0)
                {
                    Vector3 finalPosition = spawnEntries[i];
                    finalPosition += (Vector3)spawnedObject.CraftWrapper.WorldVolumes.ExtentEncapsulating(scatterOffset);
                    spawnedObject.SetReferenceCoordinates(finalPosition, handle.ReferenceRotation);
                    spawnedObject.TerrainLevel = spawnedObject.GetTerrainLevel();
                }

                yield return spawnedObject;
            }
        }

        /// <summary>
        /// Spawns the entry group's guid at points computed from the nested unitEntry's
        /// spawnerEntryGroup and scatters with that nested group's radius; otherwise it follows
        /// SpawnMultipleObjects step for step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<OrbitObject> SpawnSpawnerEntryGroup(UnitEntry.SpawnerEntryGroup spawnGroup, SpawnHandle handle)
        {
            var spawnEntries = GetSpawnPositions(spawnGroup.unitEntry.spawnerEntryGroup, handle);

            for (int i = 0; i < spawnEntries.Count; i++)
            {
                // guid does not change inside the loop, so an invalid one stops the sequence
                // before any object is created.
                if (!spawnGroup.guid.IsValidRef) { yield break; }

                OrbitObject originalSpawnedObject = SpawnObject(spawnGroup.guid, handle, true);
                OrbitObject spawnedObject = originalSpawnedObject;
                Vector3 scatterOffset = UnityEngine.Random.onUnitSphere * spawnGroup.unitEntry.spawnerEntryGroup.spawnScatterRadius;

                Vector3 finalPosition = spawnEntries[i];
                if (scatterOffset.sqrMagnitude > 0) finalPosition += (Vector3)spawnedObject.CraftWrapper.WorldVolumes.ExtentEncapsulating(scatterOffset);
                spawnedObject.SetReferenceCoordinates(finalPosition, handle.ReferenceRotation);
                spawnedObject.TerrainLevel = spawnedObject.GetTerrainLevel();

                if (!Equals(finalPosition, handle.ReferenceCoordinates)) handle.SetPosition(finalPosition, isTakingUpSpace: true);
                yield return spawnedObject;
            }
        }

        /// <summary>
        /// Builds candidate points for a setup and returns only their positions. None mode copies
        /// each spawn's stored position, one per spawn; Circle and Sphere delegate to the
        /// distribution functions. Any other mode returns an empty list and skips the top-up below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Vector3> GetSpawnPositions(SpawnSetup unitsToSpawn, SpawnHandle spawnHandle)
        {
            List<SpawnEntry> spawnEntries = new List<SpawnEntry>();

            switch (unitsToSpawn.distributionSettings.distributionMode)
            {
                case DistributionMode.None:
                    for (int i = 0; i < unitsToSpawn.spawns.Count; i++)
                    {
                        spawnEntries.Add(new SpawnEntry(unitsToSpawn.spawns[i].spawnReference.GetRef(), unitsToSpawn.spawns[i].position));
                    }
                    break;

                case DistributionMode.Circle:
                    spawnEntries.AddRange(CircularDistributionSpawnPositions(unitsToSpawn, spawnHandle));
                    break;

                case DistributionMode.Sphere:
                    spawnEntries.AddRange(SphericalDistributionSpawnPositions(unitsToSpawn, spawnHandle));
                    break;

                default:
                    return new List<Vector3>();
            }

            // With blocked-position avoidance, the list is topped up to totalAmount with points
            // from GetPositionSphere, each tagged with the first spawn's reference; this requires
            // spawns to hold at least one entry.
            if (unitsToSpawn.distributionSettings.avoidBlockedPositions)
            {
                while (spawnEntries.Count < unitsToSpawn.totalAmount)
                {
                    Vector3 newEntry = GetPositionSphere(spawnHandle, spawnEntries, DistributionQuality.HIGH);
                    spawnEntries.Add(new SpawnEntry(unitsToSpawn.spawns[0].spawnReference.GetRef(), newEntry));
                }
            }

            return spawnEntries.Select(se => se.position).ToList();
        }

        /// <summary>
        /// Only SpawnerEntryGroup entries get computed points; every other type gets the handle's
        /// current coordinates as its single point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Vector3> GetSpawnPositions(UnitEntry unitEntry, SpawnHandle handle)
        {
            if (unitEntry.spawnType.Equals(UnitEntry.UnitSpawnType.SpawnerEntryGroup))
            {
                return GetSpawnPositions(unitEntry.spawnerEntryGroup, handle);
            }

            return new List<Vector3>(1)
            {
                handle.ReferenceCoordinates
            };
        }

        /// <summary>
        /// Lazily yields the positions for which the sector grid's GetBlockedCell returns a
        /// non-null cell; all other positions are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<Vector3> GetBlockedPositions(List<SpawnEntry> spawnEntries, GameSessionSector gameSessionSector)
        {
            foreach (SpawnEntry spawnEntry in spawnEntries)
            {
                if (gameSessionSector.Grid.GetBlockedCell(spawnEntry.position) == null) continue;
                yield return spawnEntry.position;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OrbitObject SpawnCarryable(GUIDUnion guid, Vector3 position, Quaternion rotation)
        {
            return GameSessionSectorManager.Instance.CurrentSector.SpawnCompoundAtPosition(guid, position, rotation, false);
        }

        /// <summary>
        /// Spawns the carryable at identity rotation and stores amount of the GUID's asset in its
        /// wrapper. If SpawnCarryable returns null, the cast yields null and the null-conditionals
        /// skip SetResource; a non-null object that is not ICarryable makes the cast throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OrbitObject SpawnCarePackage(GUIDUnion guid, int amount, Vector3 position)
        {
            OrbitObject carePackage = SpawnCarryable(guid, position, Quaternion.identity);
            ((ICarryable)carePackage)?.Wrapper?.SetResource(guid.assetGUID, amount);
            return carePackage;
        }

        /// <summary>
        /// Spawns the weapon type handler's build box prefab at pos with identity rotation, builds
        /// a composite weapon from weaponDataDef, and stores it in the box. The box's CraftWrapper
        /// must be a CompositeWeaponBuildBoxWrapper or the cast throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OrbitObject SpawnCompositeWeaponBuildBox(CompositeWeaponDataDef weaponDataDef, Vector3 pos, Quaternion rotation)
        {
            GUIDUnion assetGuid = WeaponTypesHandler.Instance.Weapon.buildBoxPrefab.assetGUID;
            OrbitObject buildBox = SpawnCarryable(assetGuid, pos, Quaternion.identity);
            CompositeWeaponBuildBoxWrapper wrapper = (CompositeWeaponBuildBoxWrapper)buildBox.CraftWrapper;
            CompositeWeaponWrapper compositeWrapper = new(WeaponLibrary.SpawnCompositeWeapon(weaponDataDef));
            wrapper.StoreWeapon(compositeWrapper);
            return buildBox;
        }

        /// <summary>
        /// Places totalAmount points in layers around the reference coordinates. Each point lies
        /// orbitRadius from the reference along forward, turned by a rotation about a random axis,
        /// so the points do not share one plane. When there is more than one spawn, a random spawn
        /// is picked for each point.
        /// </summary>
        private static List<SpawnEntry> CircularDistributionSpawnPositions(SpawnSetup unitsToSpawn, SpawnHandle spawnHandle)
        {
            spawnHandle.SetPosition(spawnHandle.ReferenceCoordinates);
            bool useBlockedPositions = unitsToSpawn.distributionSettings.avoidBlockedPositions;
            List<SpawnEntry> spawnPositions = new();
            List<SpawnSetup.Spawn> spawns = unitsToSpawn.spawns;

            int layer = 0;
            // The first layer change comes after amountPerLayer * 4 = 16 points.
            int amountPerLayer = 4;
            System.Random rnd = new System.Random();

            float orbitRadius = spawnHandle.distributionSettings.distributionRadius;
            // Step between consecutive points in degrees: a distributionAmount of 8 gives 45.
            float angleIncrement = 360f / spawnHandle.distributionSettings.distributionAmount;
            // Layer spacing is the largest horizontal size of the handle's reference volumes.
            float orbitSpacing = spawnHandle.ReferenceVolumes.GetBounds().Largest(ignoreY: true);

            Quaternion rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360f), UnityEngine.Random.onUnitSphere);

            for (int i = 0; i < unitsToSpawn.totalAmount; i++)
            {
                int objectIndex;

                if (spawns.Count > 1)
                {
                    objectIndex = rnd.Next(0, spawns.Count);
                }
                else
                {
                    objectIndex = 0;
                }

                Vector3 position;

                // With blocking enabled this retries until a free point is found; a blocked point
                // picks a new random rotation, so it exits only once IsBlocked reports the point free.
                do
                {
                    Vector3 direction = (rotation * Vector3.forward).normalized;
                    position = spawnHandle.ReferenceCoordinates + direction * orbitRadius;

                    if (!useBlockedPositions || !IsBlocked(spawnHandle, position))
                    {
                        // The next angle is (i + 1) * angleIncrement, plus half an increment and
                        // 10 degrees per layer. On layer 0 with increment 45, accepting point i =
                        // 2 sets the next angle to 135 degrees.
                        rotation = Quaternion.AngleAxis((i + 1) * angleIncrement + (layer * (angleIncrement / 2)) + (layer * 10), UnityEngine.Random.onUnitSphere);
                        spawnPositions.Add(new SpawnEntry(spawns[objectIndex].spawnReference.GetRef(), position));
                        break;
                    }

                    rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360f), UnityEngine.Random.onUnitSphere);
                }
                while (useBlockedPositions);

                // The layer test counts i + 1 over all points, not within the layer. With
                // distributionRadius 10 and spacing 3: after 16 points the radius becomes 13 and
                // amountPerLayer 13. The next change comes when i + 1 reaches 52, which is 36
                // points later, and moves the radius to 16.
                if ((i + 1) % (amountPerLayer * 4) == 0)
                {
                    orbitRadius += orbitSpacing;
                    layer++;
                    amountPerLayer = (int)Mathf.Floor(orbitRadius);
                    angleIncrement = 360f / amountPerLayer;
                }
            }

            return spawnPositions;
        }

        /// <summary>
        /// Produces distributionAmount + 1 candidates, since i runs from 0 through
        /// distributionAmount inclusive, regardless of totalAmount. Blocked candidates are dropped
        /// without retry, so fewer points can come back.
        /// </summary>
        private static List<SpawnEntry> SphericalDistributionSpawnPositions(SpawnSetup unitsToSpawn, SpawnHandle spawnHandle)
        {
            spawnHandle.SetPosition(spawnHandle.ReferenceCoordinates);
            bool useBlockedPositions = unitsToSpawn.distributionSettings.avoidBlockedPositions;
            List<SpawnEntry> spawnPositions = new List<SpawnEntry>();
            List<SpawnSetup.Spawn> spawns = unitsToSpawn.spawns;

            float orbitRadius = spawnHandle.distributionSettings.distributionRadius;
            float angleIncrement = 360f / spawnHandle.distributionSettings.distributionAmount;
            float pointsIncrement = spawnHandle.distributionSettings.distributionAmount;

            System.Random random = new System.Random();

            for (float i = 0; i <= spawnHandle.distributionSettings.distributionAmount; i++)
            {
                int objectIndex;

                if (spawns.Count > 1)
                {
                    objectIndex = random.Next(0, spawns.Count);
                }
                else
                {
                    objectIndex = 0;
                }

                float angle = angleIncrement * i;
                // dir has z = 0, so all points lie in the XY plane through the reference.
                // Mathf.Cos and Mathf.Sin take radians, so consecutive points differ by
                // angleIncrement radians.
                Vector3 dir = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
                dir.Normalize();
                // Distance grows with the square root of i / distributionAmount. With amount 4 and
                // radius 10, the distances are 0, 5, 7.07, 8.66 and 10, so the first point is the
                // reference itself.
                dir *= (float)(orbitRadius * System.Math.Sqrt(i / pointsIncrement));

                Vector3 position = spawnHandle.ReferenceCoordinates + dir;

                if (!useBlockedPositions || !IsBlocked(spawnHandle, position))
                {
                    spawnPositions.Add(new SpawnEntry(spawns[objectIndex].spawnReference.GetRef(), position));
                }
            }

            return spawnPositions;
        }
    }
}
