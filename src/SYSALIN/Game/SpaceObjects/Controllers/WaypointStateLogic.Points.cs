using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public partial class WaypointStateLogic {
        /// <summary>
        /// A random point within maxDistance of center (world space), its height offset scaled by
        /// Y_WAYPOINT_MULTIPLIER so the route stays flatter than it is wide.
        /// </summary>
        public static Vector3 CalculateWaypointWs(Vector3 center, float maxDistance) {
            Vector3 offset = Random.insideUnitSphere * maxDistance;
            offset.y *= Y_WAYPOINT_MULTIPLIER;
            return center + offset;
        }

        /// <summary>
        /// Fills every slot with a fresh random waypoint around the driver's current position.
        /// </summary>
        public void InstantiatePoints(in Vector3[] points) {
            Vector3 center = shipMover.Driver.SpaceObject.WorldPosition;
            for (int i = 0; i < points.Length; i++) {
                points[i] = CalculateWaypointWs(center, MaxWaypointDistanceFromOrbitCenter);
            }
        }
    }
}
