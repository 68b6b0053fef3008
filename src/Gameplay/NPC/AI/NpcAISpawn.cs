/*
 * Spawns units for an AI and prepares them. Spawn takes either pooled single instances, one per
 * position, or a pooled group whose linked controllers become the units, then hands them to
 * SetupUnits. SetupUnits tags each AI unit with Identifier and puts it in the owner's group. When
 * summoning, it orders a void jump into the owner's world, using the DataVoidJump under key 1 of
 * instantiationData or else the unit's spawn position. BehSpawnReinforcements fills the fields
 * directly and calls SetupUnits from its summon callbacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN;
using SYSALIN.Space;
using SYSALIN.Utils;
using Code.Utilities;
using ResourceAssets;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;


namespace Gameplay.NPC.AI
{
    public class NpcAISpawn
    {
        public ScriptableObjectRef Identifier;
        public bool ShouldSummon;
        public bool SummonedUnitsJumpStartsChargedUp;
        public NpcAI ai;
        /// <summary>
        /// Key 0 holds the instancer, and key 1, when present, holds the behaviour data that
        /// SetupUnits reads as DataVoidJump.
        /// </summary>
        public Dictionary<byte, object> instantiationData;

        /// <summary>
        /// Keeps an existing dictionary and only creates one when none is set, so the lookup in
        /// SetupUnits has a dictionary to read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(NpcAI ai)
        {
            this.ai = ai;
            instantiationData ??= new Dictionary<byte, object>();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<OrbitObject> Spawn(SpawnerUnitEntry unitsToSpawn, List<Vector3> spawnPositions)
        {
            List<OrbitObject> spawnedUnits;

            // UsePooling selects one pooled instance per position; otherwise one pooled group is
            // spawned.
            if(unitsToSpawn.UsePooling)
            {
                spawnedUnits = SpawnSinglePrefab(unitsToSpawn, spawnPositions);
            }
            else
            {
                spawnedUnits = SpawnGroup(unitsToSpawn, spawnPositions);
            }
            
            if(spawnedUnits != null)
                SetupUnits(spawnedUnits, spawnPositions);

            return spawnedUnits;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<OrbitObject> SpawnSinglePrefab(SpawnerUnitEntry unitsToSpawn, List<Vector3> spawnPositions)
        {
            var unitPool = SpaceObjectPoolManager.Instance.GetPooledPrefabForAssetId(unitsToSpawn.SpawnPrefabId);
            
            var spawnedUnits = new List<OrbitObject>();

            // Each position gets its own instance at identity rotation.
            for(var i = 0; i < spawnPositions.Count; i++)
            {
                var spawnPosition = spawnPositions[i];

                var spot = unitPool.GetInstanceSpawn(spawnPosition, Quaternion.identity);

                // A missing spawn or a controller that is not an OrbitObject is still added as
                // null. This keeps the list index aligned with spawnPositions, and SetupUnits
                // skips such entries.
                var unit = spot?.controller as OrbitObject;

                spawnedUnits.Add(unit);
            }
            
            return spawnedUnits;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<OrbitObject> SpawnGroup(SpawnerUnitEntry unitsToSpawn, List<Vector3> spawnPositions)
        {
            List<OrbitObject> spawnedUnits;

            // SpawnPrefabId must be one of the two groupable controller types, or an error is
            // logged.
            if(unitsToSpawn.SpawnPrefabId is not (GroupableSpaceController or RopeGroupableSpaceController))
            {
                Debug.LogError($"Attempted to spawn a pooled unit group none groupable unit. AssetId for single unit: {unitsToSpawn.SpawnPrefabId}");
                // Returns null on failure; Spawn then skips SetupUnits.
                return default;
            }

            var group = SpaceObjectPoolManager.Instance.GetPooledPrefabForAssetId(unitsToSpawn.groupId);
            
            // The whole group appears at one randomly chosen position, and the other positions are
            // not used.
            var randomSpawnPosition = spawnPositions.GetRandomElement();

            var spot = group.GetInstanceSpawn(randomSpawnPosition, Quaternion.identity);

            if(spot?.controller is not StructureController likeCoreController)
            {
                Debug.LogError($"Background spawner got back a group with an invalid root instance. Wrapper group GUID: {unitsToSpawn.groupId}");
                return default;
            }

            // The units are the root structure's linked controllers, so their count comes from the
            // group, not from spawnPositions.
            spawnedUnits = new List<OrbitObject>(likeCoreController.linkedControllers);

            return spawnedUnits;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupUnits(List<OrbitObject> spawnedUnits, List<Vector3> spawnPositions)
        {
            for(var i = 0; i < spawnedUnits.Count; i++)
            {
                var unit = spawnedUnits[i];

                // Entries that are not AI units, nulls included, are skipped.
                if(unit is not AIOrbitObject aiSpawn)
                    continue;

                if(Identifier != null)
                    aiSpawn.orbitObject.objectResourceKeys.Add(Identifier);

                // The group is copied only when both the owner and the unit have an AI.
                if(ai != null
                   && aiSpawn.ai != null)
                    aiSpawn.ai.orbitObject.group = ai.orbitObject.group;

                if(ShouldSummon)
                {
                    // With behaviour data under key 1, the jump arrives at the unit's current
                    // position using that data, whose context is placed 5 m above the unit with
                    // the unit's rotation.
                    if(instantiationData.TryGetValue(1, out var dataVoidJump))
                    {
                        // ai must be set on this path, since the target sector is the owner's
                        // world.
                        var commandVoidJump = new CommandVoidJump(ai.orbitObject.world);
                
                        var dataVoidJumpCasted = dataVoidJump as DataVoidJump;

                        commandVoidJump.JumpIntoSpecificPosition = false;
                        commandVoidJump.ArrivalWorldSpacePosition = aiSpawn.world.position;
                        
                        commandVoidJump.ChargedUpComplete = SummonedUnitsJumpStartsChargedUp;
                
                        dataVoidJumpCasted!.JumpContextInfo.SetAITransform(aiSpawn.world.position + 5.0f * Vector3.up, aiSpawn.world.rotation);
                
                        aiSpawn.behVoidJump.SetCachedDataObject(dataVoidJumpCasted);
                                
                        aiSpawn.behaviour.ExecuteCommand(commandVoidJump);
                    }
                    else
                    {
                        // Without key 1, the unit jumps to its own entry in spawnPositions,
                        // matched by index i.
                        var jumpPosition = spawnPositions[i];
                
                        var voidJumpCommand = new CommandVoidJump(ai.orbitObject.world, jumpPosition, SummonedUnitsJumpStartsChargedUp);
                
                        aiSpawn.behaviour.ExecuteCommand(voidJumpCommand);
                    }
                }
            }
        }
    }
}
