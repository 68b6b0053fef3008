/*
 * Keeps reinforcements coming. Each tick it sums the intensity of live units under the profile
 * key, and while that is below TargetIntensity and the target is within the reinforce action's
 * distance, it summons one unit through SpaceManager. Initialize builds the reinforce, flee and
 * stop actions, and TryActivateBehaviour sets the target and start time. OnEnable resets flee and
 * stop, so that once the target is within SummonDistance the agent flees or halts and tagged
 * reinforcements are retargeted or told to await. Each summon gets callbacks that set up the unit,
 * order an aggressive move or void jump, and report its end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using SYSALIN.Objects;
using Code.Utilities;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Code.Utilities.Attributes;
using Client.Player.Interactions;
using Sirenix.OdinInspector;
using Random = UnityEngine.Random;


namespace Gameplay.NPC.AI
{
    [Serializable]
    public partial class BehSpawnReinforcements : BaseBehaviour
    {
        /// <summary>
        /// Passed to the ActReinforce constructor in Initialize.
        /// </summary>
        [SerializeField] public int duration;
        /// <summary>
        /// When true, Initialize replaces Identifier, TargetIntensity and spawnableUnits with the
        /// profile's values.
        /// </summary>
        [SerializeField] public bool isSetupByProfile;

        /// <summary>
        /// Read even when isSetupByProfile is false: Initialize adds profile.id to the AI's keys,
        /// and Tick sums intensity over objects carrying it, so a profile must be assigned.
        /// </summary>
        [Tooltip("Currently supported: Identifier, MaxIntensity, List of spawnable unit entries")]
        [SerializeField] public SpawnerProfile profile;
        
        /// <summary>
        /// Its runtime key is written into reinforceContextInfo before each summon. Tick also uses
        /// it to find reinforcements to retarget or halt.
        /// </summary>
        [Tooltip("Tag that will be applied to reinforcements")]
        [CsTagRef]
        public ScriptableObjectRef Identifier;
        
        /// <summary>
        /// Compared with currentIntensity every Tick, and at or above it no summon is attempted. A
        /// profile overwrites it with an integer drawn from MaxIntensity.
        /// </summary>
        [Tooltip("Intensity that the reinforcer will  try to keep up with")]
        public float TargetIntensity;

        /// <summary>
        /// A null list is replaced by an empty one before it reaches ActReinforce.
        /// </summary>
        [Tooltip("Possible units to use when reinforcing. One will be picked at random on every reinforce")]
        [SerializeField]
        public List<SpawnerUnitEntry> spawnableUnits;

        /// <summary>
        /// Each entry is handed to the flee action with its MaxDistanceToTarget, DistanceModifier
        /// and ModifierPerMeter.
        /// </summary>
        [Tooltip("Modifiers to apply to the agent when the Object it flees from is within CloseByDistance")]
        public List<StatMod> ModifiersWhenCloseBy;

        /// <summary>
        /// Becomes the flee action's minimum distance to keep from the target.
        /// </summary>
        [Tooltip("Distance in meters used to apply the SpeedModifierWhenCloseBy modifiers")]
        public float CloseByDistance;
        
        [Tooltip("Minimum distance in meters at which the reinforcements will appear")]
        public float MinReinforceDistance;
        
        [Tooltip("Maximum distance in meters at which the reinforcements will appear")]
        public float MaxReinforceDistance;

        /// <summary>
        /// Decides which hook runs the aggressive move for a summoned unit: the event's started
        /// dispatch when true, and the end-of-event dispatchers when false.
        /// </summary>
        [Tooltip("Should the unit Summon or instead Assemble?")]
        [BoolToggleButtons("Summon", "Assemble")]
        public bool ShouldSummon;

        /// <summary>
        /// The flee or stop starts only when the target is at most this far from the agent.
        /// </summary>
        [Tooltip("Distance to the enemy in meters at which the summoning and fleeing starts")]
        public float SummonDistance;
        
        [Tooltip("Should the void jump of the summoned units start at the 'jumping' phase?")]
        public bool SummonJumpStartsChargedUp;
        
        /// <summary>
        /// Chooses between the flee action and the stop action once the target is within
        /// SummonDistance.
        /// </summary>
        [Tooltip("Should the unit flee while reinforcing, or stand still instead?")]
        public bool FleeingWhileReinforcing;
        
        /// <summary>
        /// Becomes the flee action's maximum distance to keep from the target.
        /// </summary>
        [Tooltip("The distance to which the agent flees to. If no summons are left to be done, this is also the distance the agents tries to await at")]
        public float MaximumFleeDistance;
        
        /// <summary>
        /// Its key is overwritten with Identifier's runtime key on every summon.
        /// </summary>
        [Tooltip("Currently both reinforcements use a 'Summon' type of reinforcement call, as there is no ObjectMarker or SSE support for Creation")]
        [SerializeField] public ContextInfo reinforceContextInfo;
        
        // Runtime data
        public ActReinforce reinforceAction;
        public ActFleeTarget fleeAction;
        public ActStop stopAction;

        // Properties
        public float currentIntensity { get; private set; }
        /// <summary>
        /// Reads through to reinforceAction, whose target TryActivateBehaviour sets from the
        /// command or the AI.
        /// </summary>
        public OrbitObject Target { get => reinforceAction.Target; }
        /// <summary>
        /// True while the summed intensity is below the target and no reinforce is in progress.
        /// Example: intensity 4, target 6 and an idle reinforce give true.
        /// </summary>
        public bool CanSpawnUnit => (currentIntensity < TargetIntensity) && !reinforceAction.IsActing;
        public override NPCState State => NPCState.Reinforce;

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai)
        {
            if(isSetupByProfile)
            {
                Identifier = profile.Identifier;
                TargetIntensity = profile.MaxIntensity.RandomRangeInt();
                spawnableUnits = profile.spawnableUnitEntries;
            }

            // Profile management section
            {
                // Tags this AI with the profile id, the same keyword Tick filters on when summing
                // intensity.
                ai.orbitObject.objectResourceKeys.Add(profile.id);
            }
            
            // The action gets the field values as they stand now, and later reassignments of these
            // fields are not passed on.
            reinforceAction = new ActReinforce(spawnableUnits ?? new List<SpawnerUnitEntry>(), duration)
            {
                Identifier = Identifier,
                TargetIntensity = TargetIntensity,
                ShouldSummon = ShouldSummon,
                MinReinforceDistance = MinReinforceDistance,
                MaxReinforceDistance = MaxReinforceDistance,
                summonContextInfo = reinforceContextInfo,
                SummonedUnitsJumpStartsChargedUp = SummonJumpStartsChargedUp,
            };
            // All three actions must exist before OnEnable, which reads fleeAction and stopAction.
            reinforceAction.Initialize(ai, this);
            fleeAction = new ActFleeTarget();
            fleeAction.Initialize(ai, this);
            stopAction = new ActStop();
            stopAction.Initialize(ai, this);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            // A flight of an earlier activation ends at rest.
            if(fleeAction.InProgress)
                stopAction.ProcessTick();

            // Both are reset to Idle because StartFleeingOrStopping only acts when both are idle,
            // which lets one of them start again in this activation.
            fleeAction.State = ActionState.Idle;
            stopAction.State = ActionState.Idle;
            StartFleeingOrStopping();
        }

        /// <summary>
        /// Fleeing or standing still starts once in an activation, when the enemy is within
        /// SummonDistance.
        /// </summary>
        private void StartFleeingOrStopping()
        {
            // Runs on enable and on each Tick until it succeeds. Once either action leaves Idle,
            // the call does nothing until the next OnEnable. Example: with SummonDistance 500 and
            // the target 600 m away it returns, and the check repeats next Tick.
            if(fleeAction.State != ActionState.Idle || stopAction.State != ActionState.Idle
               || Target == null || Vector3.Distance(Target.Position, ai.world.position) > SummonDistance)
                return;

            if(FleeingWhileReinforcing)
            {
                fleeAction.Target = Target;
                fleeAction.minDistanceToKeepFromTarget = CloseByDistance;
                fleeAction.maxDistanceToKeepFromTarget = MaximumFleeDistance;
                // Clearing first keeps modifiers from an earlier activation from piling up with
                // the ones added below.
                fleeAction.ResetModifiersWhenCloseToTarget();

                foreach(var statMod in ModifiersWhenCloseBy)
                {
                    fleeAction.AddModifierWhenCloseToTarget(statMod.MaxDistanceToTarget, statMod.DistanceModifier, statMod.ModifierPerMeter);
                }

                // The destination is resolved from the target and distances set above before the
                // action is marked Doing.
                fleeAction.ResolveDestination();
                fleeAction.State = ActionState.Doing;
            }
            else
            {
                stopAction.State = ActionState.Doing;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            // Only an AIOrbitObject runs the reinforcement logic. The pattern also provides
            // aiOrbitObject for the distance test further down.
            if(ai.orbitObject is not AIOrbitObject aiOrbitObject)
                return;

            // Intensity is rebuilt each tick, counting only live units under the profile key that
            // are not reinforcing or spawning themselves. Example: three such units of intensity 2
            // give 6.
            currentIntensity = 0f;
            
            foreach(var o in SpaceObjectHelper.FilterByKeywords(SpaceManager.Instance.ObjectStore, profile.id))
            {
                if(o is not AIOrbitObject ai
                   || ai.isDead
                   || ai.behaviourState == NPCState.Reinforce
                   || ai.behaviourState == NPCState.Spawn)
                    continue;

                currentIntensity += ai.profile.Intensity;
            }

            // Retried each tick because the target may only now have come within SummonDistance.
            StartFleeingOrStopping();

            if(fleeAction.InProgress)
            {
                fleeAction.ProcessTick();
                
                // Only the live Identifier-tagged object nearest the flee target is retargeted,
                // and only if its current command is already a flee.
                OrbitObject closestObject = null;
                var closestDistance = float.PositiveInfinity;

                foreach(var o in SpaceObjectHelper.FilterByKeywords(SpaceManager.Instance.ObjectStore, Identifier.ToRuntimeKey()))
                {
                    if(o.isDead)
                        continue;

                    var d = Vector3.Distance(o.world.position, fleeAction.Target.Position);

                    if(d >= closestDistance)
                        continue;

                    closestDistance = d;
                    closestObject = o;
                }

                if(closestObject is AIOrbitObject aiObject)
                {
                    if(aiObject.behaviour.CurrentCommand is CommandFleeFromTarget commandFleeFromTargetObject)
                    {
                        commandFleeFromTargetObject.TargetObject = Target;
                    }
                }
            }

            if(stopAction.InProgress)
            {
                // Every live tagged AI not already awaiting gets CommandAwait. Skipping those in
                // Await keeps the command from being reissued each tick.
                foreach(var o in SpaceObjectHelper.FilterByKeywords(SpaceManager.Instance.ObjectStore, Identifier.ToRuntimeKey()))
                {
                    if(o.isDead)
                        continue;

                    if(o is not AIOrbitObject aiObject)
                        continue;

                    if(aiObject.behaviourState == NPCState.Await)
                        continue;

                    aiObject.behaviour.ExecuteCommand(new CommandAwait());
                }

                stopAction.ProcessTick();
            }
            
            // Once live intensity reaches TargetIntensity, for example 6 against 5, the reinforce
            // action is not even ticked.
            if(currentIntensity >= TargetIntensity)
            {
                return;
            }

            // The reinforce action ticks first, and either branch below then returns while it is
            // still acting, so a new summon waits until the previous one is done.
            reinforceAction.ProcessTick();
                        
            if(ShouldSummon)
            {
                if(reinforceAction.IsActing)
                    return;
            }
            else if(reinforceAction.IsActing)
            {
                return;
            }

            // Squared distances avoid a square root. Example: AppliedDistance 100 gives 10000, so
            // a target 120 m away (14400) returns without summoning.
            var refDistance = reinforceAction.AppliedDistance * reinforceAction.AppliedDistance;

            if((Target.Position - aiOrbitObject.world.position).sqrMagnitude > refDistance)
                return;

            // type is fixed to Summon here, so the void-jump setup at the end runs for every
            // successful summon of an AI unit.
            var type = SummonSuccessNotifierExtended.ReinforceType.Summon;

            // Set before each call, so SummonUnit receives the same key that Tick's Identifier
            // filters match.
            reinforceContextInfo.key = Identifier.ToRuntimeKey();

            // The callback reads AppliedDistance when it runs, not now. It adds a hold-formation
            // behaviour to this AI and inserts a move-relative-to-target behaviour at index 0.
            var summonSuccess = SpaceManager.Instance.SummonUnit(reinforceContextInfo, (SummonSuccessNotifierExtended success) =>
            {
                var distance = reinforceAction.AppliedDistance;
                
                ai.AddNewBehaviour(new BehHoldFormation(), 0);
                ai.InsertBehaviour(0, new BehMoveToTargetRelative(Target, distance));
            });
            
            // A failed summon is only logged, and nothing else is set up this tick.
            if(!summonSuccess.Success)
            {
                Debug.LogError($"Summon of unit was not successful");
            }
            else
            {
                // A summoned instance that is not an AIOrbitObject gets none of the wiring below.
                var aiOrbitObjectInst = summonSuccess.Instance.instantiatedController as AIOrbitObject;

                if(aiOrbitObjectInst == null)
                    return;

                // The reinforcer itself turns to the summon's spawn rotation.
                ai.world.rotation = summonSuccess.spawnRotation;

                // Single-entry lists keep the instance and its arrival spot at the same index, as
                // SetupUnits expects.
                var summonedUnitInstances = new List<OrbitObject> { aiOrbitObjectInst };

                var summonedUnitPositions = new List<Vector3> { summonSuccess.arrivalSpot };

                RaiseRepSpawned(aiOrbitObjectInst, summonSuccess.arrivalSpot, summonSuccess.spawnRotation);

                // Built directly instead of through Initialize, so instantiationData is filled
                // right below.
                var aiSpawn = new NpcAISpawn
                {
                    Identifier = Identifier,
                    ai = ai,
                    SummonedUnitsJumpStartsChargedUp = SummonJumpStartsChargedUp,
                    ShouldSummon = ShouldSummon
                };

                // Key 0 always holds the instancer, and key 1 holds the behaviour data only when
                // there is some. SetupUnits takes its DataVoidJump path only when key 1 exists.
                if(summonSuccess.Instance.BehaviourData != null)
                {
                    aiSpawn.instantiationData = new Dictionary<byte, object>
                    {
                        [0] = summonSuccess.Instance.Instancer,
                        [1] = summonSuccess.Instance.BehaviourData
                    };
                }
                else
                {
                    aiSpawn.instantiationData = new Dictionary<byte, object>
                    {
                        [0] = summonSuccess.Instance.Instancer
                    };
                }
                
                // Without a next object to approach, no aggressive-move hook is added.
                var nextObject = reinforceAction.GetNextToApproach();

                if(nextObject != null)
                {
                    if(ShouldSummon)
                    {
                        // Runs when the summon's game event starts.
                        summonSuccess.Instance.eventState.gameEvent.baseEvent.startedEvent.onDispatch.AppendUnique(() =>
                        {
                            aiSpawn.SetupUnits(summonedUnitInstances, summonedUnitPositions);
                            
                            aiOrbitObjectInst.behaviour.ExecuteCommand(new CommandAggressiveMove(nextObject));

                            ai.AddNewBehaviour(new BehHoldFormation(), 0);
                            ai.InsertBehaviour(0, new BehMoveToTargetRelative(Target, reinforceAction.AppliedDistance));
                        });
                    }
                    else
                    {
                        // Clearing first leaves this closure as the only end-of-event dispatcher
                        // on the instance.
                        summonSuccess.Instance.behEndGameEventDispatchersBefore.Clear();

                        summonSuccess.Instance.behEndGameEventDispatchersBefore.AppendUnique(() =>
                        {
                            aiSpawn.SetupUnits(summonedUnitInstances, summonedUnitPositions);

                            aiOrbitObjectInst.behaviour.ExecuteCommand(new CommandAggressiveMove(nextObject));

                            aiOrbitObjectInst.behaviour.InsertBehaviour(0, new BehHoldFormation());
                            aiOrbitObjectInst.behaviour.InsertBehaviour(0, new BehMoveToTargetRelative(Target, reinforceAction.AppliedDistance));

                            // Only a previous CommandAggressiveMove moves the summoned unit to
                            // phase 1, and other commands leave its phase alone.
                            switch(previousCommand)
                            {
                                case CommandAggressiveMove:
                                {
                                    aiOrbitObjectInst.behaviour.behTransitionPhase.ExecuteCommand(new CommandTransitionPhase(1));
                                    
                                    break;
                                }
                            }
                        });
                    }
                }

                // For the "GE:CharacterAura" event the end of the summon is reported on the unit's
                // void jump, and for any other event when the unit is destroyed.
                if(reinforceContextInfo.eventRef.Key == "GE:CharacterAura")
                {
                    summonSuccess.Instance.AddCallback((CommandVoidJump jumpCommand) =>
                    {
                        NotifyEndOfSummonInternal();
                    });
                }
                else
                {
                    aiOrbitObjectInst.OnDestroyCallback.RegisterCallback((owner) =>
                    {
                        NotifyEndOfSummonInternal();
                    });
                }
                
                // only do ssJump if summoning
                if(SummonSuccessNotifierExtended.ReinforceType.Summon == type)
                {
                    // When charged up, the unit is set up and given a charged CommandVoidJump into
                    // the target's world once the event starts.
                    if(SummonJumpStartsChargedUp)
                    {
                        // wait for the void jump to activate before setting it up
                        summonSuccess.Instance.eventState.gameEvent.baseEvent.startedEvent.onDispatch.AppendUnique(() =>
                        {
                            aiSpawn.SetupUnits(summonedUnitInstances, summonedUnitPositions);
                            
                            aiOrbitObjectInst.behaviour.ExecuteCommand(new CommandVoidJump(Target.world, true));
                        });
                    }
                    else
                    {
                        // just prepare the summoned unit to run the void jump whenever it gets to it
                        aiSpawn.SetupUnits(summonedUnitInstances, summonedUnitPositions);
                    }
                }
            }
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
            // Await, Default, LoadAndAwait and Spawn commands are declined, and any other command
            // is accepted.
            if(command is CommandAwait
               || command is CommandDefault
               || command is CommandLoadAndAwait
               || command is CommandSpawn)
                return false;

            // The order names what the reinforcements are brought against; the window opens now.
            reinforceAction.Target = command.data.target ?? ai.Target;
            // ServerTimestamp is Photon's shared millisecond clock, so the start time is on the
            // same clock for every client.
            reinforceAction.reinforceStartTimestamp = PhotonNetwork.ServerTimestamp;
            // The command then runs on this AI, and returning true reports it as taken.
            command.ExecuteOn(ai);

            return true;
        }


        /// <summary>
        /// Flee and stop states outlive the deactivation, and OnEnable settles and resets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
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
        /// Called when a summon ends. While the agent flees, the Identifier-tagged object closest
        /// to the target has its flee command pointed at Target again, the same retargeting that
        /// Tick does. Outside a flight it does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyEndOfSummonInternal()
        {
            if(fleeAction.InProgress)
            {
                var closestObject = SpaceManager.Instance.ObjectStore.GetClosestMatchingKeywords(Target.Position, Identifier.ToRuntimeKey());

                if(closestObject is AIOrbitObject ai)
                {
                    if(ai.behaviour.CurrentCommand is CommandFleeFromTarget commandFleeFromTargetObject)
                    {
                        commandFleeFromTargetObject.TargetObject = Target;
                    }
                }

                return;
            }
        }
    }
}
