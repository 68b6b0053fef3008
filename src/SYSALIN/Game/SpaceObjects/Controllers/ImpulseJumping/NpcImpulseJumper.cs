/*
 * Drives an NPC spacecraft from sector to sector with a state machine that advances on each think.
 * An ImpulseCommand sets the goal, and ImpulseState tracks progress through Inactive,
 * MovingToJumpPoint, Rotating, Charging and InImpulse. RunUpdate limits Think to once per
 * thinkInterval, and Think dispatches on the state. Each Run step either waits or advances the
 * state through SetState. UpdateGoal turns the command into a goal sector, and SetSectorTarget
 * decides whether the next hop aims straight at it. StartImpulseJump hands the warp to the ship
 * mover, and RunInImpulse places the craft on arrival and plans again, with StateChanged reporting
 * jump starts and void-jump arrivals.
 */
using System.Runtime.CompilerServices;
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using SYSALIN.Utils;
using Gameplay.NPC;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.Serialization;
using static SYSALIN.Game.Scenarios.Classifier;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    [System.Serializable]
    public partial struct ImpulseCommand
    {
        /// <summary>
        /// Selects which branch of UpdateGoal runs: a fixed sector, or the sector of a referenced
        /// orbit object.
        /// </summary>
        public ImpulseGoal goal;
        
        /// <summary>
        /// Zero makes SetSectorTarget point the next hop straight at the goal sector and makes
        /// RunMovingToJumpPoint skip the cruise-speed approach. Any other value lets the ship
        /// cruise toward a jump point that is farther than MIN_EXIT_POINT_DISTANCE.
        /// </summary>
        public int moveToJumpPointPriority;
        
        /// <summary>
        /// Read only when goal is JumpToSector; null leaves the jumper idle in UpdateGoal.
        /// </summary>
        public GameSessionSector targetSector;
        /// <summary>
        /// Dereferenced on every Inactive think for JumpToOrbitObject; a null result sends the
        /// jumper to the Simulated state.
        /// </summary>
        public CsObjectReference targetOrbitObject;
        public ArrivalPositioning arrivalPositioning;
        public PositioningConfig positioningConfig;
        public ClassifierContext context;

        public static ImpulseCommand Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns a new value on every read: a sector jump with priority 5, so ships
                // cruise to distant jump points. Arrival is positioned relative to the parent with
                // a distance range built from 500, keeping at least 1000 from friendlies.
                return new ImpulseCommand
                {
                    goal = ImpulseGoal.JumpToSector,
                    moveToJumpPointPriority = 5,
                    targetSector = null,
                    targetOrbitObject = null,
                    arrivalPositioning = ArrivalPositioning.RandomWithinRange,
                    context = null,
                    positioningConfig = new PositioningConfig()
                    {
                        minDistanceFromFriendly = 1000.0f,
                        distanceFromParent = Vector3Range.OneLength(500.0f),
                        positioningStyle = PositioningStyle.RelativeToParent
                    },
                };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Lists only the goal, both targets and the arrival mode, one per line; priority,
            // positioning config and context are left out.
            return $"goal: {goal}\n" +
            $"targetSector: {targetSector}\n" +
            $"targetOrbitObject: {targetOrbitObject}\n" +
            $"arrivalPositioning: {arrivalPositioning}";
        }
    }

    [System.Serializable]
    public struct ImpulseState
    {
        /// <summary>
        /// Current step of the jump state machine; Think switches on it.
        /// </summary>
        public StateType stateType;
        
        /// <summary>
        /// Set by StartImpulseJump to the exit position in the departure sector's frame;
        /// RunInImpulse converts it for the arrival sector.
        /// </summary>
        public Vector3 NextStateSectorPosition;
        /// <summary>
        /// Holds different units by state: whole seconds of Time.time while Charging (set in
        /// SetState), and NetworkManager.Time milliseconds while InImpulse. Zero means no pending
        /// deadline.
        /// </summary>
        public int NextStateEndTimeStamp;

        // Where the impulse jumper exited a sector for the given state. nextSectorTarget is not reliable
        public GameSessionSector jumpFromSector;
        
        /// <summary>
        /// Sector the next jump lands in; every jump point lookup in the Run steps is keyed by it.
        /// SetSectorTarget copies goalSector into it only when moveToJumpPointPriority is 0.
        /// </summary>
        public GameSessionSector nextSectorTarget;
        /// <summary>
        /// Final destination chosen by UpdateGoal; cleared by SetImpulseCommand.
        /// </summary>
        public GameSessionSector goalSector;
        /// <summary>
        /// Last resolved orbit-object target. UpdateGoal compares it with the fresh dereference so
        /// it does not re-plan a jump to the same object in the same sector.
        /// </summary>
        public OrbitObject targetOrbitObject;
        public GameObject SectorEntryObject;

        public static ImpulseState Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Starts Inactive, so the first Think runs UpdateGoal.
                return new ImpulseState
                {
                    stateType = StateType.Inactive,
                    NextStateSectorPosition = Vector3.zero,
                    NextStateEndTimeStamp = 0,
                    jumpFromSector = null,
                    nextSectorTarget = null,
                    goalSector = null,
                    targetOrbitObject = null,
                    SectorEntryObject = null,
                };
            }
        }
    }

    public partial class NpcImpulseJumper : MonoBehaviour, IExternallyUpdateable
    {
        /// <summary>
        /// Raised when a jump starts, carrying the departure and exit positions, and when a void
        /// jump completes in RunInImpulse.
        /// </summary>
        public event Action<VoidJumpInstanceData> StateChanged;


        /// <summary>
        /// Beyond this distance from the exit point, and with nonzero priority, the ship cruises
        /// toward the point instead of lining up.
        /// </summary>
        public const float MIN_EXIT_POINT_DISTANCE = 50.0f;
        /// <summary>
        /// In degrees. An alignment within this angle moves MovingToJumpPoint to Rotating and
        /// Rotating to Charging.
        /// </summary>
        public const float ROTATION_THRESHOLD_ANGLE = 10.0f;

        /// <summary>
        /// Makes every lookup use void jump points, and makes RunInImpulse reposition the ship
        /// within its current sector instead of entering a new one.
        /// </summary>
        public bool useVoidJumpPoints;

        /// <summary>
        /// Seconds of charge before the jump. SetState stores the deadline as an int, so Time.time
        /// 10.3 with 2.0 gives deadline 12, which is 1.7 s of real charge.
        /// </summary>
        public float chargeDuration = 2.0f;
        /// <summary>
        /// Seconds spent InImpulse. StartImpulseJump converts this to milliseconds, so 2.0 adds
        /// 2000 to NetworkManager.Time.
        /// </summary>
        public float jumpDuration = 2.0f;

        public float thinkInterval = .5f; //time in between iterative updates for the jumper
        public SignatureType signatureType;

        /// <summary>
        /// Not serialized, so each instance starts from these defaults rather than inspector data.
        /// </summary>
        [NonSerialized]
        public ImpulseState state = ImpulseState.Default;
        [NonSerialized]
        public ImpulseCommand command = ImpulseCommand.Default;

        /// <summary>
        /// Time.time of the next think; RunUpdate compares against it.
        /// </summary>
        public float nextThinkTime;
        /// <summary>
        /// Time.time of the last think; RunUpdate passes the gap since then to Think.
        /// </summary>
        public float prevThinkTime;

        // Cached values
        public SpaceCraft _spaceCraft;
        public NpcShipMover _shipMover;
        /// <summary>
        /// Set in Awake when the ship has no NPC mover; Think then returns without acting.
        /// </summary>
        public bool _noNPCMover;

        /// <summary>
        /// Inspector input read only by the TEST_ methods.
        /// </summary>
        [SerializeField]
        public ImpulseCommand testImpulseCommand;

        #region Operations

        /// <summary>
        /// Fetched lazily and cached. Unity's overloaded != treats a destroyed component as null,
        /// which triggers a new lookup.
        /// </summary>
        public SpaceCraft SpaceCraft => _spaceCraft != null ? _spaceCraft : (_spaceCraft = GetComponent<SpaceCraft>());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // Returns before priming state or registering, so a jumper without a mover is never
            // registered with NpcImpulseManager.
            _noNPCMover = SpaceCraft.Ship.NPCMover == null;
            if (_noNPCMover)
                return;
            
            _spaceCraft = SpaceCraft;
            _shipMover = _spaceCraft.Ship.NPCMover;

            
            // Prime the First set of data
            GameSessionSector currentSector = _spaceCraft.GetSector();
            // Both start as the current sector, so the first lookup departs from, and targets,
            // where the ship already is.
            state.jumpFromSector = currentSector;
            state.nextSectorTarget = currentSector;

            // The null-conditional skips registration when no manager instance exists.
            SYSALIN.Game.ImpulseJumping.NpcImpulseManager.Instance?.RegisterJumper(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            // Unregisters and hides the charge visuals and map icon, which RunCharging may have
            // left on.
            SYSALIN.Game.ImpulseJumping.NpcImpulseManager.Instance?.UnregisterJumper(this);
            SignalingVFX.SetMapIconVisible(SpaceCraft, false);
            SignalingVFX.SetIsVisible(SpaceCraft, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImpulseCommand(ImpulseCommand newCommand, StateType startingState)
        {
            command = newCommand;
            // Clearing the deadline and previous targets makes the next UpdateGoal treat the
            // command as new. A JumpToOrbitObject to the same object is therefore not skipped by
            // its early return.
            state.NextStateEndTimeStamp = 0;
            state.targetOrbitObject = null;
            state.goalSector = null;
            
            SetState(startingState);
        }
        #endregion


        /// <summary>
        /// Zero when the SpaceCraft component is missing.
        /// </summary>
        public int ID => SpaceCraft != null ? SpaceCraft.GetInstanceID() : 0;
        public bool ShouldExternallyUpdate => SpaceCraft != null ? SpaceCraft.ShouldExternallyUpdate : false;
        public OrbitObject OrbitObject => SpaceCraft != null ? SpaceCraft : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunUpdate()
        {
            // Limits thinking to thinkInterval. The argument is the real elapsed time, for example
            // 0.52 s when a frame overshoots the 0.5 s interval.
            if (Time.time >= nextThinkTime)
            {
                Think(Time.time - prevThinkTime);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Think(float thinkDeltaTime)
        {
            // The schedule is updated before the mover check, so a jumper without a mover still
            // only thinks once per interval.
            prevThinkTime = Time.time;
            nextThinkTime = Time.time + thinkInterval;
            
            if (_noNPCMover)
                return;

            // States not listed here, such as Simulated, do nothing, which leaves the ship off
            // this pipeline.
            switch (state.stateType)
            {
                case StateType.Inactive:
                    UpdateGoal();
                    break;
                case StateType.MovingToJumpPoint:
                    RunMovingToJumpPoint(thinkDeltaTime);
                    break;
                case StateType.Rotating:
                    RunRotating(thinkDeltaTime);
                    break;
                case StateType.Charging:
                    RunCharging();
                    break;
                case StateType.InImpulse:
                    RunInImpulse();
                    break;
                default:
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateGoal()
        {
            switch (command.goal)
            {
                case ImpulseGoal.JumpToOrbitObject:
                {
                    // Dereferenced on every call, so a lost target or one that has changed sector
                    // is noticed on the next Inactive think.
                    OrbitObject targetOrbitObject = command.targetOrbitObject.Dereference();
                    if (targetOrbitObject == null)
                    {
                        // Alternatively switch to an idle state to keep trying. But we get networking errors if this is ever triggered
                        //   Cut it off the MoveTo pipeline to let it simulate until the faction behavior finds a new goal
                        SetState(StateType.Simulated);
                    }
                    else
                    {
                        // Don't set new target sector or starting MoveToJumpPoint state 
                        if (state.targetOrbitObject != null && state.targetOrbitObject == targetOrbitObject
                            && SpaceCraft.Sector == targetOrbitObject.sector)
                            return;

                        // A new target, or the same target in a different sector from ours: aim at
                        // its sector and start moving.
                        state.targetOrbitObject = targetOrbitObject;
                        GameSessionSector newSector = state.targetOrbitObject.sector;
                        
                        // We have found a valid orbit object target. Or our target OrbitObject has changed sectors.
                        // Go jump there
                        SetSectorTarget(newSector);
                        SetState(StateType.MovingToJumpPoint);
                    }
                    break;
                }
                case ImpulseGoal.JumpToSector:
                {
                    // A ship already in its goal sector has arrived and stays idle there.
                    if (command.targetSector == null || SpaceCraft.GetSector() == command.targetSector)
                        return;

                    // Not yet in the goal sector: aim at it and start moving.
                    SetSectorTarget(command.targetSector);
                    SetState(StateType.MovingToJumpPoint);
                    break;
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSectorTarget(GameSessionSector goalSector)
        {
            // With priority 0 the next hop is the goal itself. Otherwise nextSectorTarget keeps
            // its previous value, so lookups still use the earlier hop target.
            state.goalSector = goalSector;
            if (command.moveToJumpPointPriority == 0)
            {
                state.nextSectorTarget = state.goalSector;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunMovingToJumpPoint(float thinkDeltaTime)
        {
            // Predicts where the ship will be one think later. A velocity of (0,0,100) with delta
            // 0.5 puts it 50 units ahead.
            Vector3 currentSectorPosition = SpaceCraft.ShipSectorPosition + (SpaceCraft.Velocity * thinkDeltaTime);
            JumpPoints jumpPoint;

            if(useVoidJumpPoints == false)
                jumpPoint = state.jumpFromSector.GetBestJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            else
                jumpPoint = state.jumpFromSector.GetBestVoidJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            // The long-range approach only applies with nonzero priority.
            if (command.moveToJumpPointPriority != 0 && state.jumpFromSector != null)
            {
                float distanceToExit = jumpPoint.jumpPointPosition.DistanceTo(currentSectorPosition);
                if (distanceToExit > MIN_EXIT_POINT_DISTANCE)
                {
                    // When enemies are too close to the exit, no new Seek is issued this think, so
                    // the ship keeps its earlier course.
                    bool npcTooClose = state.jumpFromSector.TooCloseToEnemySpaceCraftIndexed(SpaceCraft, jumpPoint);
                    if (!npcTooClose)
                    {
                        // Cruise-speed approach. The return defers the rotation check until the
                        // ship is within range.
                        _shipMover.Seek(jumpPoint.jumpPointPosition, SpaceCraft.CruiseSpeed, false);

                        // Allow the movement to move as desired
                        return;
                    }

                    // We're too close to the enemy, continue this flight to the exit. Letting the server simulate will
                    // force this spacecraft to instantly move to the next sector and likely next into another battle
                    return;
                }
            }

            // Within range, or with priority 0: seek the point and check the alignment.
            _shipMover.Seek(jumpPoint.jumpPointPosition, SpaceManager.JumpPointRadius, false);
            
            // If close enough, begin rotating
            Vector3 jumpPointNormal = state.jumpFromSector.GetJumpPointPosition(state.nextSectorTarget, SpaceCraft.FactionName).normalized;
            float angleBetweenMeAndTarget = Vector3.Angle(_shipMover.forward, jumpPointNormal);
            if (angleBetweenMeAndTarget < ROTATION_THRESHOLD_ANGLE)
            {
                SetState(StateType.Rotating);
                return;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunRotating(float thinkDeltaTime)
        {
            JumpPoints jumpPoint;

            if(useVoidJumpPoints == false)
                jumpPoint = state.jumpFromSector.GetBestJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            else
                jumpPoint = state.jumpFromSector.GetBestVoidJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            // Stops sliding and turns toward the jump point's exit-facing rotation.
            _shipMover.Slide_SetMoveDirection(Vector3.zero);
            _shipMover.Rotate_QuatTarget(jumpPoint.lookRotationToExitFacingOut);
            
            // Wait until the jump point is facing the correct way
            Vector3 jumpPointNormal = jumpPoint.jumpPointPosition.normalized;
            float angleBetweenMeAndTarget = Vector3.Angle(_shipMover.forward, jumpPointNormal);
            
            if (angleBetweenMeAndTarget > ROTATION_THRESHOLD_ANGLE)
            {
                return;
            }
            
            // Oriented towards jump point, start charging
            SetState(StateType.Charging);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunCharging()
        {
            JumpPoints jumpPoint;

            if(useVoidJumpPoints == false)
                jumpPoint = state.jumpFromSector.GetBestJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            else
                jumpPoint = state.jumpFromSector.GetBestVoidJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            // Charge visuals are reapplied on every charging think, tinted with the departing
            // sector's charge color.
            SignalingVFX.SetIsVisible(SpaceCraft, true);
            SignalingVFX.SetMainColor(SpaceCraft, state.jumpFromSector.ImpulseChargeColor);
            SignalingVFX.SetMapIconVisible(SpaceCraft, true);
            
            // Holds the ship's position and spin while charging.
            _shipMover.Slide_SetMoveDirection(Vector3.zero);
            _shipMover.StopSpinning();
            
            // Allow some spool-up time (the visuals go into a ready state)
            if (Time.time <= state.NextStateEndTimeStamp)
                return;
            
            // Blackout checks
            if (jumpPoint.Sector.TargetBlackedOut(SpaceCraft))
                return;

            StartImpulseJump();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartImpulseJump()
        {
            JumpPoints jumpPoint;

            if(useVoidJumpPoints == false)
                jumpPoint = state.jumpFromSector.GetBestJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            else
                jumpPoint = state.jumpFromSector.GetBestVoidJumpPoint(state.nextSectorTarget, SpaceCraft.FactionName);

            // Exit position in the departure sector's frame, kept in state for RunInImpulse.
            Vector3 nextSectorPosition = jumpPoint.jumpPointAbsolutePositionFrom(this);

            state.NextStateSectorPosition = nextSectorPosition;
            
            // Reports the sector name, jump point position, current world position, exit position
            // and rotation before the exit position is converted.
            StateChanged?.Invoke(new VoidJumpInstanceData(SpaceCraft.Sector.name,
                    SpaceCraft.Sector.GetJumpPointPosition(jumpPoint).sectorPosition,
                    SpaceCraft.transform.position,
                    nextSectorPosition,
                    transform.rotation));

            // Converted into the arrival sector's frame for the warp call only; state keeps the
            // unconverted value.
            nextSectorPosition = state.nextSectorTarget.ConvertFrom(state.jumpFromSector, nextSectorPosition);
            
            int currentTimestamp = NetworkManager.Time;

            SignalingVFX.SetIsVisible(SpaceCraft, false);
            
            // Millisecond deadline in network time, checked by RunInImpulse.
            state.NextStateEndTimeStamp = currentTimestamp + (int)(jumpDuration * 1000);
            SetState(StateType.InImpulse);
            
            _shipMover.TargetSpeed = 0;
            
            
            // Warp receives the current network time, both sector IDs and the converted position.
            _shipMover.Warp(NetworkManager.Time,
                state.jumpFromSector.ID,
                nextSectorPosition, 
                state.nextSectorTarget.ID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunInImpulse()
        {
            // Waits, in network milliseconds, until the jump duration has passed.
            if (NetworkManager.Time < state.NextStateEndTimeStamp)
                return;
            
            // The ship's current sector becomes the departure sector for the lookup below.
            state.jumpFromSector = SpaceCraft.Sector;
            
            JumpPoints jumpPoint;

            if(useVoidJumpPoints == false)
            {
                jumpPoint = state.jumpFromSector.GetBestJumpPointToMatchSectorDistances(state.nextSectorTarget, SpaceCraft.FactionName);
            }

            else
            {
                jumpPoint = state.jumpFromSector.GetBestVoidJumpPointToMatchSectorDistances(state.nextSectorTarget, SpaceCraft.FactionName);
            }

            state.NextStateEndTimeStamp = 0;

            if (useVoidJumpPoints == false)
            {
                // Regular jump: the stored exit position is converted by the ship into the arrival
                // sector's local position. EnterSector then makes the arrival sector the new
                // departure sector.
                _spaceCraft.SetSector(state.nextSectorTarget, SpaceCraft.ServerAth2PositionToLocalSectorPosition(state.nextSectorTarget, state.NextStateSectorPosition));

                EnterSector(state.nextSectorTarget);

                // Plans again. If UpdateGoal changes nothing, for example because the ship is
                // already in its goal sector, the state is still InImpulse. A fallback hop from
                // GetBestJumpPrioritizedSector is then targeted and movement starts.
                UpdateGoal();
                if (state.stateType == StateType.InImpulse)
                {
                    JumpPoints backupJumpPoint = state.nextSectorTarget.GetBestJumpPrioritizedSector(_spaceCraft.GetSector(), this.SpaceCraft.FactionName);
                    SetSectorTarget(backupJumpPoint.SectorPtr);
                    SetState(StateType.MovingToJumpPoint);
                }

                // On the server the state is forced back to Inactive whatever was chosen, so the
                // Think below runs UpdateGoal instead of a movement step.
                if(NetworkManager.IsServer)
                {
                    state.stateType = StateType.Inactive;
                }

                // Thinks at once instead of waiting for the next interval.
                Think(0f);
            }
            
            else
            {
                // Void jump: reports the move, then places the ship at the matched jump point in
                // the same sector and ends Inactive.
                StateChanged?.Invoke(new VoidJumpInstanceData(SpaceCraft.Sector.name,
                        SpaceCraft.transform.position,
                        SpaceCraft.Sector.GetJumpPointPosition(jumpPoint).sectorPosition,
                        transform.rotation));

                _spaceCraft.SetSector(_spaceCraft.Sector, jumpPoint.sectorPosition);

                SetState(StateType.Inactive);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnterSector(GameSessionSector sector)
        {
            // Stops sliding and re-sets the sector at the ship's current position.
            _shipMover.Slide_SetMoveDirection(Vector3.zero);
            
            state.jumpFromSector = sector;
            _spaceCraft.SetSector(sector, _spaceCraft.ShipSectorPosition);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetState(StateType newStateType) 
        {
            // Only Charging sets a deadline here, in whole seconds of Time.time; other states keep
            // whatever NextStateEndTimeStamp holds.
            state.stateType = newStateType;
            if (newStateType == StateType.Charging)
                state.NextStateEndTimeStamp = (int)(Time.time + chargeDuration);
        }
        #region Testing

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TEST_SetCommand()
        {
            // Builds a command from the UI's current target, or from testImpulseCommand when there
            // is none; every branch starts it Inactive so the next think plans it.
            ImpulseCommand newCommand = ImpulseCommand.Default;
            GameObject currentTarget = NPCOrbitObjectWidget.CurrentTarget;
            if (currentTarget != null)
            {
                OrbitObject orbitObject = currentTarget.GetComponentInChildren<OrbitObject>();
                // The reference to the child OrbitObject is only built when this jumper has a
                // SpaceCraft.
                if (SpaceCraft != null)
                {
                    newCommand.targetOrbitObject = new CsObjectReference(orbitObject);
                    newCommand.goal = ImpulseGoal.JumpToOrbitObject;
                }
            }
            else
            {
                if (testImpulseCommand.moveToJumpPointPriority == 0)
                {
                    newCommand.moveToJumpPointPriority = 0;
                
                    // If it's less than 0, go towards the player
                    GameSessionSector targetSector = null;
                    // Uses testImpulseCommand.targetSector's DistanceSquaredFromMyPosition as a
                    // choice: a negative value picks the player's sector, anything else indexes
                    // GameSession.instance.Sectors.
                    int distanceIt = testImpulseCommand.targetSector.DistanceSquaredFromMyPosition;
                    if (distanceIt < 0)
                    {
                        targetSector = GameSession.instance.TheGameScene.Player.Sector;
                    }
                    else
                    {
                        targetSector = GameSession.instance.Sectors[distanceIt];
                    }

                    newCommand.goal = ImpulseGoal.JumpToSector;
                    newCommand.targetSector = targetSector;
                }
                else
                {
                    // Nonzero priority: chase the player's ship, through the helm's chair holder
                    // when someone occupies it.
                    newCommand.goal = ImpulseGoal.JumpToOrbitObject;
                    newCommand.moveToJumpPointPriority = testImpulseCommand.moveToJumpPointPriority;
                    newCommand.arrivalPositioning = testImpulseCommand.arrivalPositioning;
                    newCommand.positioningConfig = testImpulseCommand.positioningConfig;
                    
                    Human currentChairHolder = GameSession.instance.TheGameScene.Player_Helm.ChairHolder;
                    if (currentChairHolder != null)
                    {
                        newCommand.targetOrbitObject = new CsObjectReference(currentChairHolder.shipOrbitObject);
                    }
                    else
                    {
                        newCommand.targetOrbitObject = new CsObjectReference(GameSession.instance.TheGameScene.PlayerShip);
                    }
                }

            }


            SetImpulseCommand(newCommand, StateType.Inactive);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TEST_SetCommand_PingPongToPlayerSector()
        {
            // Same sector choice as TEST_SetCommand with priority 0, but ignoring any UI target.
            ImpulseCommand newCommand = ImpulseCommand.Default;
            newCommand.moveToJumpPointPriority = 0;
                
            // If it's less than 0, go towards the player
            GameSessionSector targetSector = null;
            int distanceIt = testImpulseCommand.targetSector.DistanceSquaredFromMyPosition;
            if (distanceIt < 0)
            {
                targetSector = GameSession.instance.TheGameScene.Player.Sector;
            }
            else
            {
                targetSector = GameSession.instance.Sectors[distanceIt];
            }
            
            newCommand.goal = ImpulseGoal.JumpToSector;
            newCommand.targetSector = targetSector;
            
            SetImpulseCommand(newCommand, StateType.Inactive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void JumpToPlayerSectorPosition(int distanceOffset)
        {
            // Issues the ping-pong command, then teleports to the origin of the player's sector
            // when distanceOffset is negative, or of the ship's current sector otherwise.
            TEST_SetCommand_PingPongToPlayerSector();
            
            state.jumpFromSector = GameSession.instance.TheGameScene.Player.Sector;
            if (distanceOffset < 0)
            {
                EnterSector(GameSession.instance.TheGameScene.Player.Sector);

                SpaceCraft.SetSector(GameSession.instance.TheGameScene.Player.Sector, Vector3.zero);
            }
            else
            {
                state.jumpFromSector = SpaceCraft.Sector;
            
                EnterSector(state.jumpFromSector);
                
                SpaceCraft.SetSector(state.jumpFromSector, Vector3.zero);
            }
        }
        #endregion
    }
}
