using System;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Utils.SimpleFsm;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public partial class AggressiveStateLogic : AbstractStateLogic {
        public readonly float escapeDistance;
        public readonly SimpleFsm _aggressiveFsm;
        public readonly float minEscapeAngle, maxEscapeAngle;
        public readonly float minDistanceToTarget;
        public readonly NpcShipMover shipMover;
        public readonly TargetSelector targetSelector;
        public State goAwayFromShipState, goTowardsShipState;
        public bool useAvoidanceCorrection;
        public Vector3 previousVelocity;
        private Vector3 goalWaypoint;

        public ISpaceCraft SpaceCraft => shipMover.Driver as ISpaceCraft;

        public const float WAYPOINT_COMPLETION_DISTANCE = 50f;
        public const float AVOIDANCE_RADIUS = 150f; // radius of avoidance sphere
        public const float AVOIDANCE_STRENGTH = 2f; // determines how strongly to respond to obstacles
        public const float FORWARD_OBSTACLE_DETECTION_VELOCITY_MULTIPLIER = 50f;

        /// <summary>
        /// Both sub-states switch to each other when the mover reports its waypoint as reached, so
        /// the ship alternates between flying away from the target and back towards it.
        /// </summary>
        public void SetupFsm() {
            goAwayFromShipState = new State("Go away from Target", GoAwayFromTarget_Enter, GoAwayFromTarget_Update);
            goTowardsShipState = new State("Go towards Target", GoTowardsTarget_Enter, GoTowardsTarget_Update);

            _aggressiveFsm.AddBidirectional(goAwayFromShipState, goTowardsShipState, () => shipMover.WaypointReached());
        }

        /// <summary>
        /// Only an OrbitObject target picks a random starting sub-state; for any other target the
        /// sub-FSM keeps whatever state it already had.
        /// </summary>
        public override void LogicEnter() {
            if (targetSelector.LastTarget is OrbitObject) {
                // Randomize between going towards and away from the target
                _aggressiveFsm.RequestStateChange(UnityEngine.Random.value > 0.5f ? goAwayFromShipState : goTowardsShipState);
            }
        }

        /// <summary>
        /// Clears the stored velocity so the next entry starts obstacle probing from the ship's
        /// forward direction.
        /// </summary>
        public override void LogicExit() {
            previousVelocity = Vector3.zero;
        }

        public override void LogicUpdate() {
            // Keeps the current mode and target but forces priority to 1 on every update, which
            // also makes the controller's Update skip its own FSM while this state runs.
            shipMover.CurrentCommand = new NpcCommand(shipMover.CurrentCommand.mode, shipMover.CurrentCommand.targetPosition, 1);
            _aggressiveFsm.Update();
        }

        // Avoidance calculation that pushes the waypoint away from obstacles found ahead of the ship
        public Vector3 GetAvoidanceCorrectedWaypoint() {
            Vector3 shipToWaypoint = goalWaypoint - shipMover.transform.position;
            // Compares squared lengths to avoid a square root; within 50 units no avoidance is
            // applied, so the ship can still reach the waypoint.
            if (shipToWaypoint.sqrMagnitude <= WAYPOINT_COMPLETION_DISTANCE * WAYPOINT_COMPLETION_DISTANCE) {
                // The waypoint is closer than our waypoint completion distance, return goalDestination directly
                return goalWaypoint;
            }

            var velocity = previousVelocity;
            // When the stored velocity is near zero (below 0.1 in length) the ship's forward axis
            // is used, so the probe always has a direction.
            if (velocity.sqrMagnitude < 0.01f) velocity = SpaceCraft.Transform.forward;
            Vector3 direction = velocity.normalized;
            // The probe sphere is shifted ahead and grown with speed; for example a speed of 10
            // gives a multiplier of 500, a radius of 150 + 50 = 200 and a centre 250 units ahead.
            var forwardMultiplier = velocity.magnitude * FORWARD_OBSTACLE_DETECTION_VELOCITY_MULTIPLIER;
            // Expand the avoidance radius dynamically in the forward direction but keep avoidance spatially coherent
            float avoidanceRadius = AVOIDANCE_RADIUS + forwardMultiplier * 0.1f; // Adjust multiplier as needed
            Vector3 forwardCenter = shipMover.transform.position + direction * (forwardMultiplier * 0.5f);
            Collider[] obstacles = Physics.OverlapSphere(forwardCenter, avoidanceRadius);
            // No overlaps means the waypoint is returned unchanged.
            if (obstacles.Length == 0) return goalWaypoint;
            Vector3 avoidance = Vector3.zero;

            foreach (var obstacle in obstacles) {
                // Skip the ship's own collider
                if (obstacle.transform.root == shipMover.transform.root) continue;

                Vector3 directionToObstacle = obstacle.transform.position - shipMover.transform.position;
                float distance = directionToObstacle.magnitude;

                // An obstacle at the ship's own position has no usable direction and would divide
                // by zero, so it is skipped.
                if (distance <= 0.0001f) continue; // Avoid division by zero

                // Calculate weight as 1 / distance and cap it at 1
                float avoidanceWeight = 1f / distance;
                // Weight is 1/distance capped at 1, so anything within 1 unit pushes at full
                // strength, e.g. 0.01 at 100 units.
                if (avoidanceWeight > 1f) avoidanceWeight = 1f;

                // Calculate avoidance direction by moving away from the obstacle
                Vector3 avoidanceDirection = (shipMover.transform.position - obstacle.transform.position).normalized;

                // Accumulate the avoidance vector weighted by the calculated weight and avoidance strength
                Vector3 weightedAvoidance = avoidanceDirection * avoidanceWeight * AVOIDANCE_STRENGTH;
                avoidance += weightedAvoidance;
            }

            // Adjust the goal destination by adding the avoidance vector
            Vector3 adjustedGoal = goalWaypoint + avoidance * 2000f;

            return adjustedGoal;
        }


        // GoAwayFromTarget State
        public void GoAwayFromTarget_Enter() {
            Vector3 myPosition = shipMover.transform.position;
            Vector3 targetPosition = targetSelector.LastTarget.transform.localPosition;
            Vector3 awayDirection = (myPosition - targetPosition).normalized;
            Vector3 randomVariation = UnityEngine.Random.insideUnitSphere * 0.5f;

            // The waypoint is offset from the target along the away direction by escapeDistance,
            // with up to 0.5 units of random jitter.
            Vector3 waypoint = targetPosition + awayDirection * escapeDistance + randomVariation;
            goalWaypoint = waypoint;
            shipMover.SetCommand(MovementMode.Waypoint, waypoint);
        }

        public void GoAwayFromTarget_Update() {
            // Check if the shipMover has reached the waypoint
            if (shipMover.WaypointReached())
                _aggressiveFsm.RequestStateChange(goTowardsShipState);

            shipMover.SetCommand(MovementMode.Waypoint, GetAvoidanceCorrectedWaypoint());
        }

        // GoTowardsTarget State
        public void GoTowardsTarget_Enter() {
            Vector3 targetPosition = targetSelector.LastTarget.transform.localPosition;
            float distance = Vector3.Distance(shipMover.transform.position, targetPosition);

            // When already closer than minDistanceToTarget the ship is told to hold its current
            // position instead of picking a new point.
            if (distance < minDistanceToTarget) {
                goalWaypoint = shipMover.transform.position;
                shipMover.SetCommand(MovementMode.Waypoint, goalWaypoint);
                return;
            }

            float t = UnityEngine.Random.value;
            var targetAngle = Mathf.Lerp(minEscapeAngle, maxEscapeAngle, t);
            // To LocalPosition should be fine as we are using the root space object.
            Vector3 ToN = (shipMover.transform.localPosition - targetPosition).normalized;
            // The axis is perpendicular to both the target-to-ship direction and world up; it
            // degenerates when the ship is directly above or below the target.
            Vector3 axis = Vector3.Cross(ToN, Vector3.up);

            // Using gimbal to compute the direction along the sphere.
            // so we can generate points around the target, in a sphere 
            // region of maxEscapeAngle and minEscapeAngle.
            var alpha = 90 - Vector3.Angle(ToN, Vector3.up);
            var beta = 90 - targetAngle;

            // The elevation plus the escape angle must stay within 90 degrees; otherwise alpha is
            // clamped down to 90 minus the escape angle.
            if (alpha + targetAngle > 90f) {
                // Shouldn't happen in default parameters, to me it's a 
                // misconfiguration.
                Debug.LogWarning(
                    $"Shouldn't have alpha ({alpha}) + beta ({beta}) > 90º({alpha + beta}º), " +
                    "Your maxEscapeAngle and minEscapeAngle are the issue! " +
                    "Your value in maxEscapeAngle can't be bigger than 90, or " +
                    $"you need to reduce the value in alpha (it's {alpha}, and must be <= {90 - targetAngle})"
                );

                // We then fix the alpha angle to be in a working range.
                alpha = Mathf.Min(alpha, 90 - targetAngle);
            }

            var betaGimbalRotation = Quaternion.AngleAxis(beta, axis);
            var alphaGimbalRotation = Quaternion.AngleAxis(alpha, ToN);

            // Rotates the direction by beta about the side axis and then by alpha about itself,
            // then scales it to escapeDistance; the waypoint is offset from the target by it.
            Vector3 desiredVector = alphaGimbalRotation * betaGimbalRotation * ToN * escapeDistance;

            goalWaypoint = targetPosition + desiredVector;
            shipMover.SetCommand(MovementMode.Waypoint, goalWaypoint);
        }

        public void GoTowardsTarget_Update() {
            // Check if the shipMover has reached the waypoint
            if (shipMover.WaypointReached())
                _aggressiveFsm.RequestStateChange(goAwayFromShipState);

            shipMover.SetCommand(MovementMode.Waypoint, GetAvoidanceCorrectedWaypoint());
        }

        public override string ToString() {
            // Shows the name of the active sub-state, for debugging.
            return $"Agg: {_aggressiveFsm.CurrentState.name}";
        }
    }
}
