using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class ActFleeTarget
    {
        /// <summary>
        /// Sets the point to flee to: straight away from the target, maxDistanceToKeepFromTarget
        /// beyond the NPC. Without a target the point stays as it is.
        /// </summary>
        public void ResolveDestination()
        {
            if (Target == null)
            {
                return;
            }
            Vector3 away = CurrentPosition - Target.transform.position;
            if (away == Vector3.zero)
            {
                away = Vector3.forward;
            }
            TargetPoint = CurrentPosition + away.normalized * maxDistanceToKeepFromTarget;
        }
    }
}
