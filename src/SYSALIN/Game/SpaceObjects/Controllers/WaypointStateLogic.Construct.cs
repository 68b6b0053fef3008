using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class WaypointStateLogic
    {
        /// <summary>
        /// A route of the given number of waypoints within maxDistance of the center, with no
        /// mover of its own.
        /// </summary>
        public WaypointStateLogic(Vector3 center, int numberOfWaypoints, float maxDistance)
        {
            _numberOfRandomIdleWaypoints = numberOfWaypoints;
            _maxWaypointDistanceFromOrbitCenter = maxDistance;
            _idleWaypoints = new Vector3[Mathf.Max(0, numberOfWaypoints)];
            for (int i = 0; i < _idleWaypoints.Length; i++)
                _idleWaypoints[i] = CalculateWaypointWs(center, maxDistance);
        }

        /// <summary>
        /// True while the route has waypoints and its mover has not reached the last one.
        /// </summary>
        public bool HasPoints()
        {
            if (_idleWaypoints == null || _idleWaypoints.Length == 0)
                return false;
            if (shipMover == null)
                return true;
            var last = _idleWaypoints[_idleWaypoints.Length - 1];
            return Vector3.Distance(shipMover.transform.position, last) > WAYPOINT_COMPLETION_DISTANCE;
        }
    }
}
