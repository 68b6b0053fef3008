using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class FlyByEnemyController
    {
        /// <summary>
        /// How far from its target the ship warps out.
        /// </summary>
        [SerializeField]
        public float ExitWarpRange = 1000f;

        /// <summary>
        /// The component that moves the ship: its mover, on its craft or on this object.
        /// </summary>
        public Component Mover
        {
            get
            {
                NpcShipMover mover = OrbitObject != null ? OrbitObject.GetComponentInChildren<NpcShipMover>() : null;
                return mover != null ? mover : GetComponentInChildren<NpcShipMover>();
            }
        }

        /// <summary>
        /// True when the selector has a target its owner is hostile to.
        /// </summary>
        public bool IsTargetHostile(Transform root, TargetSelector targetSelector)
        {
            if (targetSelector == null)
                return false;
            var target = targetSelector.LastTarget;
            return target != null && targetSelector.IsHostileToTarget(target);
        }
    }
}
