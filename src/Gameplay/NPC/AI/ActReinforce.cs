/*
 * Spawns reinforcement units around this AI's spacecraft during a time window and keeps a list of
 * the units spawned for each entry. Initialize builds an empty list for each SpawnableUnits entry
 * and sets up an NpcAISpawn helper with the summon settings. Each Tick first checks whether
 * another unit may spawn, from the intensity gap and the entries below TargetCount. It then sets
 * IsReinforcing from the Photon server clock against reinforceStartTimestamp plus Duration, and
 * while both hold it calls Reinforce. Reinforce spawns units at predefined or random arrival
 * spots, hands them to the spawn helper and orders them toward the next approach target. State
 * follows CurrentIntensity against TargetIntensity, while IsDone depends only on
 * isDoneReinforcing, which NotifyEndOfSummonInternal sets.
 */
using Sirenix.OdinInspector;
using Gameplay.Tags;
using System.Collections.Generic;
using Photon.Pun;
using System;
using UnityEngine;
using SYSALIN.Game.SpaceObjects;
using Random = UnityEngine.Random;
using System.Linq;
using Client.Player.Interactions;
using SYSALIN.Space;
using Gameplay;
using Code.Utilities.Attributes;
using Opsive.Shared.Events;

namespace Gameplay.NPC.AI
{
    [Serializable]
    public partial class ActReinforce : BaseAction
    {
        public ResourceAssets.ScriptableObjectRef Identifier;

        [SerializeField] public List<SpawnerUnitEntry> SpawnableUnits;

        [Code.Utilities.Attributes.BoolToggleButtons("Summon", "Create")]
        public bool ShouldSummon;

        /// <summary>
        /// Keyed by the SpawnableUnits entries; Initialize creates every key, so lookups by any
        /// listed entry succeed.
        /// </summary>
        public Dictionary<SpawnerUnitEntry, List<OrbitObject>> activeUnits;

        /// <summary>
        /// CanSpawnUnit needs TargetIntensity above CurrentIntensity: 5 against 3 leaves room, 5
        /// against 5 does not.
        /// </summary>
        public float TargetIntensity;
        public float CurrentIntensity;
        /// <summary>
        /// In seconds; Tick multiplies it by 1000 to compare with the millisecond server timestamp.
        /// </summary>
        public int Duration;

        public ContextInfo summonContextInfo;

        public enum ReinforcementState { ReinforcementStarted, ReinforcementCancelled, ReinforcementSuccessful, ReinforcementEnded }

        public bool IsReinforcing;
        public bool isDoneReinforcing;

        public int reinforceStartTimestamp;
        public bool SummonedUnitsJumpStartsChargedUp;

        public bool CanSpawnUnit;
        public Action<ReinforcementState, List<Vector3>> OnReinforcementStateChanged;

        /// <summary>
        /// Random arrival spots lie at a distance between the min and max values; the parameterless
        /// constructor sets them to 20 and 30.
        /// </summary>
        public float MinReinforceDistance;
        public float MaxReinforceDistance;

        public SpawnerUnitEntry unitsReinforcing;
        public List<Vector3> currentReinforcingArrivalSpots;

        public int localSeedCounter;
        public int networkedSeedCounter;

        public NpcAISpawn aiSpawn;

        public ActReinforce()
        {
            MinReinforceDistance = 20;
            MaxReinforceDistance = 30;
        }

        /// <summary>
        /// This constructor leaves both reinforce distances at their default of 0.
        /// </summary>
        public ActReinforce(List<SpawnerUnitEntry> spawnableUnits, int reinforceDuration)
        {
            SpawnableUnits = spawnableUnits;
            Duration = reinforceDuration;
        }

        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);

            // Rebuilt on each Initialize, so previously tracked units are dropped.
            activeUnits = new Dictionary<SpawnerUnitEntry,List<OrbitObject>>();

            foreach (var entry in SpawnableUnits)
            {
                activeUnits[entry] = new List<OrbitObject>();
            }

            aiSpawn = new NpcAISpawn
            {
                Identifier = Identifier,
                ShouldSummon = ShouldSummon,
                SummonedUnitsJumpStartsChargedUp = SummonedUnitsJumpStartsChargedUp
            };
            aiSpawn.Initialize(ai);
        }

        public override void Tick()
        {
            UpdateCanSpawnUnit();

            // Example: a start of 10000 with a Duration of 5 gives a window up to 15000; from then
            // on IsReinforcing is false.
            IsReinforcing = PhotonNetwork.ServerTimestamp < reinforceStartTimestamp + (Duration * 1000);

            // Raised on every tick after the window while isDoneReinforcing is still false.
            if (!isDoneReinforcing && !IsReinforcing)
            {
                OnReinforcementStateChanged?.Invoke(ReinforcementState.ReinforcementCancelled, currentReinforcingArrivalSpots);
            }

            if (IsReinforcing && CanSpawnUnit)
            {
                Reinforce();
            }

            // State follows intensity, not the window or isDoneReinforcing.
            if (CurrentIntensity < TargetIntensity)
            {
                State = ActionState.Doing;
            }
            else
            {
                State = ActionState.Done;
            }
        }

        public void NotifyEndOfSummonInternal()
        {
            isDoneReinforcing = true;
        }

        public List<Vector3> GetArrivalSpots(SpawnerUnitEntry spawnerUnitEntry)
        {
            var results = new List<Vector3>();

            // Predefined offsets are rotated by this action's transform rotation and added to the
            // craft's position.
            for (int i = 0; i < spawnerUnitEntry.PredefinedArrivalSpots.Count; i++)
            {
                results.Add(ai.SpaceCraft.Transform.position +
                            this.transform.rotation *
                            spawnerUnitEntry.PredefinedArrivalSpots[i]);
            }

            // Random spots fill the gap up to AmountsToSpawn: 2 predefined spots with an
            // AmountsToSpawn of 5 add 3 random ones, and a count of 0 or less adds none.
            var missingCount = spawnerUnitEntry.AmountsToSpawn - results.Count;
            for (int i = 0; i < missingCount; i++)
            {
                results.Add(GetRandomArrivalSpot());
            }


            return results;
        }

        public Vector3 GetRandomArrivalSpot()
        {
            Vector3 arrivalPosition;
            float arrivalDistance = Random.Range(MinReinforceDistance, MaxReinforceDistance);
            // A point inside the unit circle on the XZ plane is normalized into a direction,
            // rotated by the craft and scaled to the chosen distance.
            Vector2 circlePoint = UnityEngine.Random.insideUnitCircle;
            Vector3 preArrivalPos = new Vector3(circlePoint.x, 0, circlePoint.y);
            arrivalPosition = ai.SpaceCraft.Transform.position + ai.SpaceCraft.Transform.rotation * preArrivalPos.normalized * arrivalDistance;
            return arrivalPosition;
        }

        public SpawnerUnitEntry GetUnitToSpawn()
        {
            // Returns the first entry, in list order, with fewer tracked units than TargetCount,
            // and records it in unitsReinforcing; returns null when every entry is full.
            SpawnerUnitEntry units = null;
            foreach (var unitEntry in SpawnableUnits)
            {
                foreach (var unit in activeUnits[unitEntry])
                {
                    // The implicit bool check skips units whose objects are gone.
                    if (unit)
                    {
                        unit.OnDestroyed += UnitDestroyed;
                    }
                }

                if (activeUnits[unitEntry].Count < unitEntry.TargetCount)
                {
                    units = unitEntry;
                    unitsReinforcing = units;
                    break;
                }
            }

            return units;
        }

        public override void OnActionEnd()
        {
            // Null before Initialize has run, in which case there is nothing to unsubscribe.
            if (activeUnits != null)
            {
                foreach (var unitEntry in SpawnableUnits)
                {
                    foreach (var unit in activeUnits[unitEntry])
                    {
                        if (unit)
                        {
                            unit.OnDestroyed -= UnitDestroyed;
                        }
                    }
                }
            }
        }

        public void OnDisable()
        {
            OnActionEnd();
        }

        public void Reinforce()
        {
            // Spawns every entry in turn, not only the one GetUnitToSpawn picked; afterwards
            // currentReinforcingArrivalSpots holds the last entry's spots.
            for (int i = 0; i < SpawnableUnits.Count; i++)
            {
                currentReinforcingArrivalSpots = GetArrivalSpots(SpawnableUnits[i]);
                var spawnedUnits = new List<OrbitObject>();
                for (int j = 0; j < currentReinforcingArrivalSpots.Count; j++)
                {
                    // LocalEntryIndex records the entry's position in SpawnableUnits; the byte
                    // cast keeps only the low 8 bits.
                    spawnedUnits.Add(NetworkSpawningManager.SpawnUnit(new SpawnRequest()
                    {
                        SpawnedUnit = NetworkSpawningManager.Rand.Next(),
                        Prefab = SpawnableUnits[i].Identifier,
                        Position = currentReinforcingArrivalSpots[j],
                        Team = ai.SpaceCraft.Faction,
                        Level = ai.SpaceCraft.Level,
                        SpawnId = 3,
                        Rotation = new CompactRotation(0, 0, 0),
                        LocalEntryIndex = (byte)i
                    }));
                }

                // The units come in by void jump when summoned, then go for the target.
                activeUnits[SpawnableUnits[i]].AddRange(spawnedUnits.Where(unit => unit != null));
                // Receives the full spawned list, nulls included, with the arrival spots in the
                // same order.
                aiSpawn.SetupUnits(spawnedUnits, currentReinforcingArrivalSpots);
                // All units of this entry get the same approach target; units that are not an
                // AIOrbitObject with a behaviour get no order.
                var next = GetNextToApproach();
                foreach (var unit in spawnedUnits)
                {
                    if (next != null && unit is AIOrbitObject aiUnit && aiUnit.behaviour != null)
                    {
                        aiUnit.behaviour.ExecuteCommand(new CommandAggressiveMove(next));
                    }
                }

                // Raised once per entry, with that entry's spots.
                OnReinforcementStateChanged?.Invoke(ReinforcementState.ReinforcementStarted, currentReinforcingArrivalSpots);
            }
        }

        /// <summary>
        /// Matches each unit with the SpawnableUnits entry at the same position in the list;
        /// IndexOf returns the first match, so the list needs no more units than there are entries.
        /// </summary>
        public void TrackUnits(List<OrbitObject> spawnedUnits)
        {
            foreach (OrbitObject spawnedUnit in spawnedUnits)
            {
                var index = spawnedUnits.IndexOf(spawnedUnit);
                if (SpawnableUnits[index])
                {
                    activeUnits[SpawnableUnits[index]].Add(spawnedUnit);
                }
            }
        }

        public void UpdateCanSpawnUnit()
        {
            CanSpawnUnit = TargetIntensity - CurrentIntensity > 0 && GetUnitToSpawn() != null;
        }

        public void OnSwarmDroneAdded(SYSALIN.Space.Drone drone)
        {
        }

        public void UnitDestroyed(OrbitObject unit)
        {
            // Any destroyed unit clears the current arrival spots and is removed from the list of
            // the entry that GetUnitToSpawn last picked.
            currentReinforcingArrivalSpots.Clear();
            if (unitsReinforcing != null)
            {
                activeUnits[unitsReinforcing].Remove(unit);
            }
        }

        public override bool IsDone()
        {
            return isDoneReinforcing;
        }

        public override void Reset()
        {
            // Only the done flag is cleared; tracked units and the start timestamp keep their
            // values.
            isDoneReinforcing = false;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
