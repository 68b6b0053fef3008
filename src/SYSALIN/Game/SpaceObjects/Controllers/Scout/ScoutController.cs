using SYSALIN.Ship.Tracking;
using UnityEngine;
using SYSALIN.Utils.SimpleFsm;
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// Controller a scout ship, responsible for controller states and managing all things scout related.
    /// </summary>
    public partial class ScoutController : NpcController<Space.SpaceCraft>
    {
        /// <summary>
        /// The minimum amount of waypoints a scout can be set to have.
        /// </summary>
        public const int MIN_RANDOM_WAYPOINTS = 3;
        
        /// <summary>
        /// The maximum amount of waypoints a scout can be set to have.
        /// </summary>
        public const int MAX_RANDOM_WAYPOINTS = 8;
        
        /// <summary>
        /// Horizontal distance limit to use while generating a waypoint.
        /// </summary>
        public const float MAX_RANDOM_HORIZONTAL_WAYPOINT = 2000.0f;
        
        /// <summary>
        /// Vertical distance limit to use while generating a waypoint.
        /// </summary>
        public const float MAX_RANDOM_VERTICAL_WAYPOINT = 500.0f;

        /// <summary>
        /// Current logic for the call reinforcements state of the finite state machine.
        /// </summary>
        public CallReinforcementsStateLogic callReinforcementsLogic;
        
        /// <summary>
        /// Current logic for the fly away state of the finite state machine.
        /// </summary>
        public FlyAwayStateLogic              flyAwayLogic;
        
        /// <summary>
        /// Current logic for the follow waypoints state of the finite state machine.
        /// </summary>
        public FollowWaypointsStateLogic      followWaypointsLogic;
        
        /// <summary>
        /// The finite state machine controller powering this scout ship.
        /// </summary>
        public SYSALIN.Utils.SimpleFsm.SimpleFsm   fsm;
        
        /// <summary>
        /// Checks if the scout is currently looking at a waypoint.
        /// </summary>
        public IsLookingAtPositionTransitionLogic  isLookingAtWaypoint;
        
        /// <summary>
        /// Checks if the scout is currently seeing the player fully.
        /// </summary>
        public bool    isPlayerFullySeen;
        
        /// <summary>
        /// Checks if the player ship is currently inside the scout's vision cone.
        /// </summary>
        public bool    isPlayerShipInsideVisionCone;
        
        /// <summary>
        /// Current logic for the look at player ship state of the finite state machine.
        /// </summary>
        public LookAtPositionStateLogic lookAtPlayerShipLogic;
        
        /// <summary>
        /// Current logic for the look at waypoint state of the finite state machine.
        /// </summary>
        public LookAtPositionStateLogic lookAtWaypointLogic;
        
        /// <summary>
        /// Current logic for the look at player state of the finite state machine.
        /// </summary>
        public LookForPlayerStateLogic  lookForPlayerLogic;
        
        /// <summary>
        /// Current visual look of how close the ship is to seeing the player.
        /// </summary>
        public VisionCone visionCone;
        
        /// <summary>
        /// The maximum angle a scout can see the player at.
        /// </summary>
        [SerializeField] public float maxVisualAngle;
        
        /// <summary>
        /// The maximum distance a scout can see the player at.
        /// </summary>
        [SerializeField] public float maxVisualRange;
        
        /// <summary>
        /// The minimum angle a scout can see the player at.
        /// </summary>
        [SerializeField] public float minVisualAngle;
        
        /// <summary>
        /// The minimum distance a scout can see the player at.
        /// </summary>
        [SerializeField] public float minVisualRange;
        
        /// <summary>
        /// How fast a scout will detect a player.
        /// </summary>
        [SerializeField] public float detectionSpeed;
        
        /// <summary>
        /// The amount of time a scout will take to fly away after placing the tracker on the player.
        /// </summary>
        [SerializeField] public float flyAwayTimeAfterTrackerPlaced;
        
        /// <summary>
        /// The amount of time a scout will take to place the tracker on the player.
        /// </summary>
        [SerializeField] public float timeToSpawnTracker;
        
        /// <summary>
        /// The distance a scout tries to be to a point before considering it a valid completion of the waypoint.
        /// </summary>
        [SerializeField] public float waypointCompletionDistance;

        /// <summary>
        /// Backing field for <see cref="VisualConeActive"/>.
        /// </summary>
        public bool visualConeActive;
        
        /// <summary>
        /// Backing field for <see cref="VisualConeAngle"/>.
        /// </summary>
        public float visualConeAngle;
        
        /// <summary>
        /// Backing field for <see cref="VisualConeDistanceCovered"/>.
        /// </summary>
        public float visualConeDistanceCovered;
        
        /// <summary>
        /// Backing field for <see cref="VisualConeRange"/>.
        /// </summary>
        public float visualConeRange;
        
        /// <summary>
        /// Backing field for <see cref="PlayerTrackingComponent"/>.
        /// </summary>
        public TrackingComponent playerTrackingComponent;
        
        /// <summary>
        /// Backing field for <see cref="Waypoints"/>.
        /// </summary>
        public Vector3[] waypoints;

        /// <summary>
        /// Checks if the visual cone is actively showing in the world.
        /// </summary>
        public bool VisualConeActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return visualConeActive; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { visualConeActive = value; }
        }

        /// <summary>
        /// The current angle of the vision cone.
        /// </summary>
        public float VisualConeAngle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return visualConeAngle; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { visualConeAngle = value; }
        }

        /// <summary>
        /// How far the visual cone has gotten currently on its visual.
        /// </summary>
        public float VisualConeDistanceCovered
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return visualConeDistanceCovered; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { visualConeDistanceCovered = value; }
        }

        /// <summary>
        /// How far the visual cone has gotten currently on its range.
        /// </summary>
        public float VisualConeRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return visualConeRange; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { visualConeRange = value; }
        }

        /// <summary>
        /// Checks if the player is fully seen by this scout.
        /// </summary>
        public bool IsPlayerFullySeen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPlayerFullySeen; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isPlayerFullySeen = value; }
        }

        /// <summary>
        /// Checks if the player ship is inside the vision cone of this scout.
        /// </summary>
        public bool IsPlayerShipInsideVisionCone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPlayerShipInsideVisionCone; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isPlayerShipInsideVisionCone = value; }
        }

        /// <summary>
        /// The tracking component for the player.
        /// </summary>
        public TrackingComponent PlayerTrackingComponent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return playerTrackingComponent; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { playerTrackingComponent = value; }
        }

        /// <summary>
        /// How far the visual was covered.
        /// </summary>
        public float VisualDistanceCovered
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return visualConeDistanceCovered; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { visualConeDistanceCovered = value; }
        }

        /// <summary>
        /// The waypoints that a scout could be controlled to move to.
        /// </summary>
        public Vector3[] Waypoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return waypoints; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { waypoints = value; }
        }

        /// <summary>
        /// The current player controlled ship.
        /// </summary>
        public ISpaceCraft PlayerShip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetLocalPlayerShip(); }
        }

        /// <summary>
        /// The mover used by this scout to control the ship.
        /// </summary>
        public NpcShipMover ShipMover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetShipMover(); }
        }

        /// <summary>
        /// Sets up the state machine, vision cone and waypoints on the local instance and removes the colliders on remote instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            // Only the owning instance builds the state machine, vision cone and waypoints, so
            // FixedUpdate and Start must check IsLocal before using them.
            base.Awake();

            if (IsLocal)
            {
                fsm         = new SYSALIN.Utils.SimpleFsm.SimpleFsm();
                visionCone  = new VisionCone(PlayerShip, this, OpenVisionCone());
                Waypoints   = GenerateInitialWaypoints();

                BindPlayerTrackingComponent();
            }
            else
            {
                // Remote copies lose their movement colliders and are driven only by network sync.
                Destroy(GetComponent<KCCNpcCollider>());
                Destroy(GetComponent<CharacterController>());
            }
        }

        /// <summary>
        /// Updates the logic inside the vision cone, but only if this is currently the local instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FixedUpdate()
        {
            if (IsLocal)
            {
                // Vision runs before the state update, so transitions read this tick's
                // IsPlayerFullySeen.
                visionCone.UpdateVision();
                fsm.UpdateState();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            // fsm and visionCone stay null on remote instances.
            if(!IsLocal) return;

            StartCore();
        }

        /// <summary>
        /// Checks if the player is heard by this scout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPlayerHeard()
        {
            return IsPlayerHeardCore();
        }

        /// <summary>
        /// Sets up the logic required for the finite state machine powering the scout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupFsm()
        {
            // Patrol node with entry states that look at the current waypoint and search for the
            // player.
            var patrolWaypointsLogic = new FollowWaypointsStateLogic(this);
            var followWaypointsState = new StateNode
                {
                    State = followWaypointsLogic = patrolWaypointsLogic,
                }
                .Entry(lookAtWaypointLogic      = new LookAtPositionStateLogic(this, () => patrolWaypointsLogic.CurrentWaypointPosition))
                .Entry(lookForPlayerLogic       = new LookForPlayerStateLogic(this));

            // Second patrol node used once the player is lost. It overwrites followWaypointsLogic
            // and lookForPlayerLogic, so lambdas that read those fields see this node's instances.
            var followWaypointsStateIfPlayerIsLost = new StateNode
                {
                    State = followWaypointsLogic = new FollowWaypointsStateLogic(this),
                }
                .Entry(lookAtPlayerShipLogic    = new LookAtPositionStateLogic(this, () => PlayerShip.Position))
                .Entry(lookForPlayerLogic = new LookForPlayerStateLogic(this));

            // -- Starting to look at player after fully seeing the player and subsequent transitions from one state to another.
            followWaypointsState
                .As(StateType.Fallback)
                .Transition(isLookingAtWaypoint = new IsLookingAtPositionTransitionLogic(this, () => patrolWaypointsLogic.CurrentWaypointPosition))
                .To(followWaypointsState);

            // Fallback from looking at the player to looking at waypoint
            lookAtPlayerShipLogic.stateNode.node.As(StateType.Fallback)
                .TransitionOnCondition(() => !IsPlayerFullySeen)
                .To(followWaypointsState);

            // -- Starting to look for player if cannot detect the player anymore and subsequent transitions from one state to another.
            followWaypointsStateIfPlayerIsLost
                .As(StateType.Fallback)
                .Transition(new IsLookingAtPositionTransitionLogic(this, () => followWaypointsLogic.CurrentWaypointPosition))
                .To(followWaypointsStateIfPlayerIsLost);

            // Fallback from looking for player to perform routine again.
            lookForPlayerLogic.stateNode.node.As(StateType.Fallback)
                .TransitionOnCondition(() => lookForPlayerLogic.DoneLooking)
                .To(followWaypointsState);

            // Looking at player ship when the player has been detected and subsequent transitions from one state to another.
            followWaypointsState
                .OverrideOnCondition(() => IsPlayerFullySeen)
                .To(followWaypointsStateIfPlayerIsLost);

            // Both the reinforcement and fly-away nodes reassign lookAtWaypointLogic, so
            // afterwards that field holds the fly-away look state.
            callReinforcementsLogic = new CallReinforcementsStateLogic(this);
            var callReinforcementsState     = new StateNode
            {
                State = callReinforcementsLogic
            }.Entry(lookAtWaypointLogic = new LookAtPositionStateLogic(this,
                () => callReinforcementsLogic.trackerPlaced
                    ? PlayerShip.Position
                    : callReinforcementsLogic.scoutController.Position));
        
            flyAwayLogic = new FlyAwayStateLogic(this);
            var flyAwayState                = new StateNode
            {
                State = flyAwayLogic
            }.Entry(lookAtWaypointLogic = new LookAtPositionStateLogic(this, () => flyAwayLogic.directionOppositeToPlayer));

            // Fly-away ends once its logic has dropped the tracker, flyAwayTimeAfterTrackerPlaced
            // after it began.
            flyAwayState.As(StateType.Fallback)
                .TransitionOnCondition(() => !callReinforcementsLogic.TrackerPlaced)
                .To(followWaypointsStateIfPlayerIsLost);

            // Override transitions out of the lost-player node, checked against the tracker flag
            // and then a 0.1 random roll.
            followWaypointsStateIfPlayerIsLost.Override()
                .TransitionOnCondition(() => callReinforcementsLogic.TrackerPlaced)
                .To(flyAwayState);
        
            followWaypointsStateIfPlayerIsLost.Override()
                .TransitionOnRandomCondition(() => 0.1f)
                .To(callReinforcementsState);
        
            // Leaves reinforcements once the spawn time has passed, whether or not a tracker was
            // placed.
            callReinforcementsState.As(StateType.Fallback)
                .TransitionOnCondition(() => callReinforcementsLogic.nextTimeToSpawnTracker < Time.time)
                .To(followWaypointsStateIfPlayerIsLost);

        
            // The patrol node is the initial state.
            fsm.SetState(followWaypointsState, true);
        }

        /// <summary>
        /// Generates and returns a new set of random waypoints for the scout to move to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3[] GenerateRandomWaypoints()
        {
            return GenerateRandomWaypointsCore();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetWaypointOffset()
        {
            // Forward z offset of the waypoint; y rises by MAX_RANDOM_VERTICAL_WAYPOINT only when
            // above ground.
            var closestFarthestOpenSpace = 117;
            return new Vector3(0, IsAboveGround() ? MAX_RANDOM_VERTICAL_WAYPOINT : 0.0f, closestFarthestOpenSpace);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetPositionNearPlayer()
        {
            // Every match calls SetTargetMovementPosition, and the call after the loop overrides
            // the target anyway.
            for (var waypointIndex = 0; waypointIndex < callReinforcementsLogic.scoutController.Waypoints.Length; waypointIndex++)
            {
                var waypoint = callReinforcementsLogic.scoutController.Waypoints[waypointIndex];
                if (IsWaypointWithinSignatureOfPlayer(waypoint))
                    followWaypointsLogic.SetTargetMovementPosition(waypointIndex);
            }

            var waypointCount = callReinforcementsLogic.scoutController.Waypoints.Length;
            // Double modulo keeps the index in range for negative x; for example, x = -5 with 3
            // waypoints gives ((-5 % 3) + 3) % 3 = 1. An empty array makes this divide by zero.
            followWaypointsLogic.SetTargetMovementPosition(((int)PlayerShip.Position.x % waypointCount + waypointCount) % waypointCount);
            // Player x and z at the scout's own height.
            return new Vector3(PlayerShip.Position.x,
                callReinforcementsLogic.scoutController.transform.position.y,
                PlayerShip.Position.z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPlayerWithinHorizontalRange()
        {
            // Strict comparison against 2000 units.
            return Vector3.Distance(PlayerShip.Position, ThisShip.Position) < MAX_RANDOM_HORIZONTAL_WAYPOINT;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBehindPlayer()
        {
            var forwardVector = -PlayerShip.Transform.forward;
            var directionVectorFromPlayerToThis = (Position - PlayerShip.Position).normalized;
            var dotOfPlayerDirectionAndForwardVector = Vector3.Dot(forwardVector, directionVectorFromPlayerToThis);
            // Positive when the scout lies on the side opposite the player's forward.
            return dotOfPlayerDirectionAndForwardVector > 0.0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInFrontOfPlayerCamera()
        {
            var directionVectorFromPlayerToThisNormalized = (Position - PlayerShip.Position).normalized;

            var dotOfPlayerDirectionAndForwardVector = Vector3.Dot(PlayerShip.SpaceCraft.Player.Camera.forward, directionVectorFromPlayerToThisNormalized);
            // The camera forward's squared length, 1 for a normalized vector.
            var cameraMagnitude = PlayerShip.SpaceCraft.Player.Camera.forward.sqrMagnitude;

            return dotOfPlayerDirectionAndForwardVector > 0.0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBehindPlayerInView()
        {
            return IsBehindPlayer() && IsInFrontOfPlayerCamera();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPlayerInsideSignature()
        {
            return Vector3.Distance(PlayerShip.Position, ThisShip.Position) < ThisShip.Signature;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetWaypointAroundShip()
        {
            return GetWaypointOffset() + transform.position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RollHearingChance()
        {
            // The chance grows with distance; at 2000 units it is 0.01, at 1000 it is 0.005.
            return UnityEngine.Random.value <
                   Vector3.Distance(PlayerShip.Position, transform.position) /
                   MAX_RANDOM_HORIZONTAL_WAYPOINT * 0.01f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsWithinSignatureOfPlayer()
        {
            return Vector3.Distance(transform.position, PlayerShip.Position) < ThisShip.Signature;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPlayerInsideVisionAngle()
        {
            // Compared against the squared cone angle, the same test IsPlayerShipInsideCone uses.
            return DirectionVectorToSpaceCraft((PlayerShip.Position - transform.position).normalized) >
                   visionCone.Angle * visionCone.Angle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsAboveGround()
        {
            return ShipMover.CalculateHeightAboveGround(ThisShip.Position, ThisShip.Transform.position,
                ThisShip.SpaceCraft.Hull.Hull.Radius, 0.5f / SYSALIN.Space.SpaceCraft.Scale);
        }
    }
}
