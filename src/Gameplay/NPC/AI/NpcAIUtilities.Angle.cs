using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAIUtilities
    {
        /// <summary>
        /// Finds a point on the target's reach perimeter (its orbit radius scaled up by
        /// reachDistancePercentOffset) in the direction of point from the target, turned up
        /// towards the world up axis by at most maxAngle degrees. False, with the candidate at zero,
        /// when there is no target or point gives no direction.
        /// </summary>
        public bool TryFindAngleCandidate(OrbitObject target, float reachDistancePercentOffset, Vector3 point, out Vector3 candidate, float maxAngle)
        {
            candidate = Vector3.zero;
            if (target == null || point == target.transform.position)
            {
                return false;
            }

            Vector3 direction = Vector3.RotateTowards((point - target.transform.position).normalized, Vector3.up, maxAngle * Mathf.Deg2Rad, 0f);
            float perimeter = target.OrbitRadius * (1f + reachDistancePercentOffset);
            candidate = target.transform.position + direction.normalized * perimeter;
            return true;
        }
    }
}
