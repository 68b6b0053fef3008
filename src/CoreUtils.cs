using UnityEngine;

namespace Gameplay.Utilities
{
    /// <summary>
    /// Geometry helpers of the project's core.
    /// </summary>
    public static class CoreUtils
    {
        /// <summary>
        /// The distance from the point to the nearest edge of the collider's bounds (0 inside them);
        /// infinite for no collider.
        /// </summary>
        public static float DistancePointColliderExtremity(Vector3 point, Collider collider)
        {
            if (collider == null)
                return float.PositiveInfinity;
            return Vector3.Distance(point, collider.ClosestPointOnBounds(point));
        }
    }
}
