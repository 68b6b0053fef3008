/*
 * Runs a flying NPC enemy through a small state machine. Start builds a waypoint from a random
 * position generated near the client ship, sets up waypoint and aggressive logic, then wires the
 * Enter, Acquire, Patrol, Hostile and Leaving states with condition-based transitions. Update
 * advances the machine only once the network layer reports the client ready for this space object.
 * The condition methods read target hostility from the target selector and whether waypoints
 * remain.
 */
using System;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using SYSALIN.Utils.SimpleFsm;
using Gameplay;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class FlyByEnemyController : NpcController<SpaceCraft>
    {
        public SimpleFsm _fsm;
        public TargetSelector _targetSelector;
        public WaypointStateLogic _waypointLogic;
        public AggressiveStateLogic _aggressiveLogic;

        [SerializeField]
        public float minDistanceToTarget;

        [SerializeField]
        public float escapeDistance;

        [SerializeField]
        public float minEscapeAngle;

        [SerializeField]
        public float maxEscapeAngle;

        public NpcShipMover ShipMover => Mover as NpcShipMover;

        public override void Start()
        {
            var waypoint = new Vector3(0, 0, 0);

            // The integer overload of Random.Range gives a distance from 100 to 199.
            var range = GalaxyCluster.CheckGenerator.GetInnerPositionFor(net.Instance.ClientShip.transform.position, Random.Range(100, 200));

            // Only the vertical component of the generated position is kept as the waypoint.
            range.x = 0;
            range.z = 0;

            waypoint = range;

            _waypointLogic = new WaypointStateLogic(waypoint, 10, 0);

            // The aggressive logic gets a null second argument.
            _aggressiveLogic = new AggressiveStateLogic(Root, null, ExitWarpRange, minDistanceToTarget, escapeDistance, minEscapeAngle, maxEscapeAngle);

            _fsm = new SimpleFsm();;
            SetupFsm();

            // The state machine is built before the base Start runs.
            base.Start();
        }

        public void SetupFsm()
        {
            var warpFactory = new FlyByWarpStateFactory();
            var mover = Mover as NpcShipMover;

            var enterState = new NpcEnterSystemState();

            var acquireState = new NpcIdleState(0);
            var patrolState = new NpcPatrolState(mover, _waypointLogic, 0);

            var hostileState = new NpcMoveToTargetState(mover, _aggressiveLogic);

            var exitState = warpFactory.CreateExitNpcState(Root);

            _fsm.AddState("Enter", enterState);
            _fsm.AddState("Acquire", acquireState);
            _fsm.AddState("Patrol", patrolState);
            _fsm.AddState("Hostile", hostileState);
            _fsm.AddState("Leaving", exitState);


            // Enter always passes straight on to Acquire.
            var enter2Acquire = new BoolDecision(() => true, false, false);
            var acquire2Patrol = new BoolDecision(NoAggro, false, false);
            var aquire2Hostile = new BoolDecision(InAggroState, false, false);
            var patrol2Aquire = new BoolDecision(InAggroState, false, false);
            var patrol2Leaving = new BoolDecision(HostilesInRange, false, false);
            // Hostile returns to Patrol through an ActiveBoolDecision rather than the plain
            // BoolDecision used by the other transitions.
            var hostile2Patrol = new ActiveBoolDecision(NoAggro, false, false, true);
            var hostile2Leaving = new BoolDecision(ReachedWayPoint, false, false);

            _fsm.AddTransition(_fsm.CreateTransition(enter2Acquire, "Acquire"), "Enter");

            _fsm.AddTransition(_fsm.CreateTransition(acquire2Patrol, "Patrol"), "Acquire");
            _fsm.AddTransition(_fsm.CreateTransition(aquire2Hostile, "Hostile"), "Acquire");

            _fsm.AddTransition(_fsm.CreateTransition(patrol2Aquire, "Acquire"), "Patrol");
            _fsm.AddTransition(_fsm.CreateTransition(patrol2Leaving, "Leaving"), "Patrol");

            _fsm.AddTransition(_fsm.CreateTransition(hostile2Patrol, "Patrol"), "Hostile");
            _fsm.AddTransition(_fsm.CreateTransition(hostile2Leaving, "Leaving"), "Hostile");


            _fsm.ChangeState("Enter");
        }

        public void Update()
        {
            // Without the network instance, or before this object is ready on the client, the
            // machine does not advance.
            if (net.Instance != null && net.Instance.IsClientReadyFor(this.SpaceObject))
            {
                _fsm.Update();
            }
        }

        public bool InAggroState()
        {
            return IsTargetHostile(Root, this._targetSelector);
        }

        public bool NoAggro()
        {
            return !IsTargetHostile(Root, this._targetSelector);
        }

        public bool ReachedWayPoint()
        {
            return !_waypointLogic.HasPoints();
        }

        public bool HostilesInRange()
        {
            // True only when the target is not hostile and no waypoints remain.
            return !IsTargetHostile(Root, this._targetSelector) && !_waypointLogic.HasPoints();
        }
    }
}
