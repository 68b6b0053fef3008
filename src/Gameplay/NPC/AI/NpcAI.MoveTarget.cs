using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// Steers the NPC towards the point through its movement controller; nothing without one.
        /// </summary>
        public void PushMoveTarget(Vector3 target)
        {
            if (MovementController != null)
            {
                MovementController.RecalculateToTargetVelocity(target, target);
            }
        }
    }
}
