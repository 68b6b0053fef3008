/*
 * Keeps the ship touring a fixed-size array of idle waypoints. It issues the current waypoint
 * whenever the mover lacks a waypoint command, advances once the ship is within 50 units of the
 * commanded target, and after the last waypoint refills the array and starts again. DrawGizmos
 * shows the points and the allowed radius around the driver.
 */
using SYSALIN.Space;
using SYSALIN.Utils.SimpleFsm;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public partial class WaypointStateLogic : AbstractStateLogic {
        public const float WAYPOINT_COMPLETION_DISTANCE = 50f; // When to go to next waypoint
        public const float Y_WAYPOINT_MULTIPLIER = 0.5f; // To reduce the height variation

        public float _maxWaypointDistanceFromOrbitCenter;
        public int _numberOfRandomIdleWaypoints;

        public float MaxWaypointDistanceFromOrbitCenter {
            get => _maxWaypointDistanceFromOrbitCenter;
            set => _maxWaypointDistanceFromOrbitCenter = value;
        }

        public int NumberOfRandomIdleWaypoints {
            get => _numberOfRandomIdleWaypoints;
            set => _numberOfRandomIdleWaypoints = value;
        }

        /// <summary>
        /// The array reference never changes. InstantiatePoints gets it by in, which still lets it
        /// rewrite the elements.
        /// </summary>
        public readonly Vector3[] _idleWaypoints;
        public readonly NpcShipMover shipMover;
        public int _currentWaypointIndex;

        public override void LogicUpdate() {
            // Any other command, such as MoveTowards, is replaced by the current idle waypoint.
            if (shipMover is not {
                    HasCommand: true,
                    CurrentCommand: { mode: MovementMode.Waypoint }
                }) {
                shipMover.SetCommand(MovementMode.Waypoint, _idleWaypoints[_currentWaypointIndex]);
                return;
            }

            // Measured to the commanded target, not to the array entry, so a waypoint command
            // issued elsewhere also counts as reached.
            float waypointDistance = Vector3.Distance(shipMover.transform.position, shipMover.CurrentCommand.targetPosition);
            if (waypointDistance > WAYPOINT_COMPLETION_DISTANCE) return;

            if (_currentWaypointIndex + 1 < _idleWaypoints.Length) {
                _currentWaypointIndex++;
            } else {
                _currentWaypointIndex = 0;
                // Refills the array before index 0 is sent, so the ship heads to the new first
                // point. With 4 points, reaching index 3 wraps to 0.
                InstantiatePoints(in _idleWaypoints);
            }

            shipMover.SetCommand(MovementMode.Waypoint, _idleWaypoints[_currentWaypointIndex]);
        }

        public void DrawGizmos() {
            if (shipMover is not { Driver: not null })
                return;

            Gizmos.color = new Color(0.58f, 1f, 1f, 0.3f);
            if (Application.isPlaying) {
                for (int pointIndex = 0; pointIndex < _idleWaypoints.Length; pointIndex++) {
                    Gizmos.DrawWireSphere(_idleWaypoints[pointIndex], WAYPOINT_COMPLETION_DISTANCE);
                    Gizmos.DrawWireSphere(_idleWaypoints[pointIndex], WAYPOINT_COMPLETION_DISTANCE * 5f);
                    Gizmos.DrawLine(_idleWaypoints[pointIndex], shipMover.Driver.transform.position);
                }
            } else {
                // Outside play mode, a temporary set of points is computed from the driver's world
                // position on every draw and is not stored.
                Vector3 driverPos = shipMover.Driver.SpaceObject.WorldPosition;
                Vector3[] idleWaypoints = new Vector3[NumberOfRandomIdleWaypoints];
                for (int i = 0; i < idleWaypoints.Length; i++) {
                    idleWaypoints[i] = CalculateWaypointWs(driverPos, MaxWaypointDistanceFromOrbitCenter);
                    Gizmos.DrawWireSphere(idleWaypoints[i], WAYPOINT_COMPLETION_DISTANCE);
                    Gizmos.DrawWireSphere(idleWaypoints[i], WAYPOINT_COMPLETION_DISTANCE * 5f);
                }
            }

            Gizmos.color = new Color(0.71f, 0, 1f, 0.3f);
            Gizmos.DrawWireSphere(shipMover.Driver.WorldPosition, MaxWaypointDistanceFromOrbitCenter);
        }
    }
}
