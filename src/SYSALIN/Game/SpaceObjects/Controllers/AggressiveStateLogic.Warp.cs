using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class AggressiveStateLogic
    {
        /// <summary>
        /// How far the ship may get from its target before it warps out.
        /// </summary>
        public readonly float exitWarpRange;

        /// <summary>
        /// The logic of the ship at the root (its mover found on it), with the range it warps out
        /// at.
        /// </summary>
        public AggressiveStateLogic(Transform root, TargetSelector targetSelector, float exitWarpRange, float minDistanceToTarget, float escapeDistance, float minEscapeAngle, float maxEscapeAngle)
            : this(root != null ? root.GetComponentInChildren<NpcShipMover>() : null, targetSelector, escapeDistance, minEscapeAngle, maxEscapeAngle, minDistanceToTarget)
        {
            this.exitWarpRange = exitWarpRange;
        }
    }
}
