using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class DataPathCalculatorOrbit
    {
        /// <summary>
        /// Where a climb from a point along a direction ends: at the first obstacle within range,
        /// or at full range when nothing is in the way.
        /// </summary>
        public struct ClimbHit
        {
            public Vector3 Obstacle;
            public bool HitObstacle;
        }

        /// <summary>
        /// Casts from origin along direction for range, on the given layers.
        /// </summary>
        public ClimbHit GetClimbVector(Vector3 origin, Vector3 direction, float range, int layerMask, QueryTriggerInteraction triggers)
        {
            if (Physics.Raycast(origin, direction, out RaycastHit hit, range, layerMask, triggers))
            {
                return new ClimbHit { Obstacle = hit.point, HitObstacle = true };
            }

            return new ClimbHit { Obstacle = origin + direction.normalized * range, HitObstacle = false };
        }
    }
}
