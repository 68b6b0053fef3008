using SYSALIN.Space;
using SYSALIN.Utils.SimpleFsm;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    /// <summary>
    /// Two sub-states: chase the target or its last known position, then patrol around that spot
    /// for a limited time.
    /// </summary>
    public partial class InvestigateStateLogic : AbstractStateLogic {
        public const float REACHED_LAST_KNOWN_POSITION_THRESHOLD = 50f;
        public const float WAYPOINT_COMPLETION_DISTANCE = 50f; // When to go to next waypoint
        public const float MIN_PATROL_DISTANCE = 200f;
        public const float MAX_PATROL_DISTANCE = 300f;
        public const float PATROL_DURATION = 30f; // Duration to patrol before returning to investigation

        public readonly NpcShipMover _shipMover;
        public readonly TargetSelector _targetSelector;
        public readonly SimpleFsm _investigateFsm;
        public readonly State _moveTowardsState;
        public readonly State _patrolPositionState;
        public readonly SpaceCraft _ship;
        public OrbitObject _target;
        /// <summary>
        /// Each component is 250.
        /// </summary>
        public static readonly Vector2 behavioralCh = Vector2.one * (1000f / 4f);
        public float _nextThinkTime;
        public Vector3 _lastKnownPosition;
        public bool shouldEndInvestigation;

        // Patrol-related fields
        public PatrolCommand _patrolCommand;
        public float _patrolEndTime;

        public override void LogicEnter() {
            _target = _targetSelector.LastTarget as OrbitObject;
            _investigateFsm.RequestStateChange(_moveTowardsState); // Start straight away, no think necessary
            // Share last known location with the other ships.
            _shipMover.SetCommand(MovementMode.MoveTowards, _shipMover.CurrentCommand.targetPosition, 5);
        }

        public override void LogicUpdate() {
            _investigateFsm.Update();
        }

        public override void LogicExit() {
            // Cleanup: Reset states and target
            _target = null;
        }

        // Move Towards State Logic
        public void MoveTowards_Enter() { }

        public void MoveTowards_Update() {
            // With no target and no active detection investigation, the ship switches to
            // patrolling around the last known position.
            if (_target == null && !_ship.IsDetectionInvestigationActive) {
                _investigateFsm.RequestStateChange(_patrolPositionState);
                return;
            }

            // Update the last known position if target is visible
            if (_target != null) {
                _lastKnownPosition = _target.WorldPosition;
                _shipMover.SetCommand(MovementMode.MoveTowards, _lastKnownPosition);
            }
            // Check if reached last known position, start patrolling
            else if (Vector3.Distance(_ship.SpaceObject.LocalPosition, _lastKnownPosition) <= REACHED_LAST_KNOWN_POSITION_THRESHOLD) {
                // Reaching the last known position only raises a flag; no state change happens
                // here.
                shouldEndInvestigation = true;
            }
        }

        // Patrol Position State Logic
        public void PatrolPosition_Enter() {
            // Initialize the patrol command around the last known position
            _patrolCommand = PatrolCommand.AroundPoint(
                _lastKnownPosition,
                minPatrolDistance: MIN_PATROL_DISTANCE,
                maxPatrolDistance: MAX_PATROL_DISTANCE
            );

            // Set the patrol end time
            _patrolEndTime = Time.time + PATROL_DURATION;
        }

        public void PatrolPosition_Update() {
            // Check if there's a new detection or if the patrol duration has ended
            if (_ship.IsDetectionInvestigationActive || Time.time >= _patrolEndTime) {
                if (Time.time >= _patrolEndTime) shouldEndInvestigation = true;
                _investigateFsm.RequestStateChange(_moveTowardsState);
                return;
            }

            // Command the shipMover to patrol around the patrol point
            _shipMover.SetCommand(MovementMode.Waypoint, _patrolCommand.patrolPoint, 5);

            // Generate a new patrol waypoint if the current one is reached
            if (_shipMover.WaypointReached()) _patrolCommand = PatrolCommand.AroundPoint(_lastKnownPosition);
        }
    }
}
