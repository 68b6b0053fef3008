/*
 * Spawns units when its AI dies. While enabled it keeps the Spawn handler on the AI's death event
 * and removes it when disabled. The placement helpers pick one unit entry uniformly at random.
 * They then build one arrival spot per unit, using the PreferredSpots transforms first and then
 * random points between MinSpawnDistance and MaxSpawnDistance around the AI. It never reports
 * completion, declines every signal and command, and sends nothing over the network.
 */
using SYSALIN.Client.Utils;
using Code.Utilities;
using Code.Utilities.Attributes;
using Photon.Pun;
using ResourceAssets;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public partial class BehSpawnOnDeath : BaseBehaviour
    {
        /// <summary>
        /// Data serialized under the name Identifier also loads into this field.
        /// </summary>
        [Tooltip("Tag that will be applied to the spawned units")]
        [CsTagRef]
        [FormerlySerializedAs("Identifier")]
        public ScriptableObjectRef AddedTag;
        
        
        [Tooltip("Possible units to use when spawning. One will be picked at random on death")]
        [SerializeField]
        public List<SpawnerUnitEntry> spawnableUnits;
        
        [Tooltip("Will consume these spots first before attempting to spawn randomly. Leave empty to just spawn randomly.")]
        public List<Transform> PreferredSpots;
        
        [Tooltip("Minimum distance in meters at which the spawned units will appear")]
        public float MinSpawnDistance;
        
        [Tooltip("Maximum distance in meters at which the spawned units will appear")]
        public float MaxSpawnDistance;
        
        [Tooltip("Should the unit Summon or instead Create?")]
        [BoolToggleButtons("Summon", "Create")]
        public bool ShouldSummon;
        
        [Tooltip("Should the void jump of the summoned units start at the 'jumping' phase?")]
        public bool SummonJumpStartsChargedUp;
        
        // Runtime data
        public NpcAISpawn aiSpawn;
        
        // Properties
        public override NPCState State => NPCState.Spawn;


        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai)
        {
        }


        /// <summary>
        /// Each enable adds one Spawn subscription, and OnDisable removes it, so enable and disable
        /// must stay paired.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            ai.onDeath += Spawn;
        }


        /// <summary>
        /// Returning false reports every signal as not handled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HandleSignal(BaseSignal signal)
        {
            return false;
        }


        /// <summary>
        /// Picks uniformly: Random.Range with ints excludes the upper bound, so with 3 entries the
        /// index is 0, 1 or 2. An empty list logs an error and yields null, so callers must check
        /// the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpawnerUnitEntry GetRandomUnitToSpawn()
        {
            if(spawnableUnits.Count <= 0)
            {
                Debug.LogError($"Cant find a unit to spawn.");
                return null;
            }

            return spawnableUnits[Random.Range(0, spawnableUnits.Count)];
        }


        /// <summary>
        /// Builds one position per unit. The count comes from the entry's range, preferred spots
        /// are drawn without replacement, and any remainder gets random spots. Example: 5 units and
        /// 3 preferred transforms give those 3 positions in random order plus 2 random ones, while
        /// 2 units use 2 of the 3 transforms. A count of 0 or less returns an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Vector3> GetArrivalSpots(SpawnerUnitEntry spawnerUnitEntry)
        {
            var unitsToSpawn = spawnerUnitEntry.spawnUnitCountRange.RandomRangeInt();

            var arrivalSpots = new List<Vector3>();

            if(PreferredSpots.Count > 0)
            {
                // Positions are read once here as Vector3 values, so later moves of the transforms
                // do not affect this call.
                var reducedPossibleSpots = new List<Vector3>(PreferredSpots.ConvertAll((x) =>
                {
                    return x.transform.position;
                }));

                while(unitsToSpawn > 0
                      && reducedPossibleSpots.Count > 0)
                {
                    var index = Random.Range(0, reducedPossibleSpots.Count);

                    var spot = reducedPossibleSpots[index];

                    // Removing the drawn spot keeps any transform from being used twice.
                    reducedPossibleSpots.RemoveAt(index);

                    arrivalSpots.Add(spot);
                    
                    unitsToSpawn--;
                }
            }

            while(unitsToSpawn > 0)
            {
                var arrivalSpot = GetRandomArrivalSpot();

                arrivalSpots.Add(arrivalSpot);
                
                unitsToSpawn--;
            }

            return arrivalSpots;
        }


        /// <summary>
        /// A random rotation turns forward into a random unit direction, and the distance is drawn
        /// between the two limits, so the spot lies in a shell around the AI. Example: limits 10
        /// and 20 give a point 10 to 20 m from the AI's position in any direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetRandomArrivalSpot()
        {
            var referencePosition = ai.world.position;

            QuaternionUtils.CreateRandomRotation(out var newRotation);

            var forward = newRotation * Vector3.forward;

            var arrivalDistance = Random.Range(MinSpawnDistance, MaxSpawnDistance);

            return referencePosition + arrivalDistance * forward;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
        }


        /// <summary>
        /// Never reports completion on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsCompleted()
        {
            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryActivateBehaviour(BaseCommand command)
        {
            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
        }


        /// <summary>
        /// Removes the handler added in OnEnable, so a disabled behaviour no longer spawns on
        /// death.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
            ai.onDeath -= Spawn;
        }
    }
}
