using UnityEngine;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Ship.Object
{
    public partial class InteractiveCarryableModuleUpgrader
    {
        /// <summary>
        /// Casts DistanceRayCast far along direction; the module hit, if any, becomes the one
        /// looked at, else none is.
        /// </summary>
        public void RayCast(Vector3 origin, Vector3 direction, int layerMask)
        {
            LookedAtModule = UnityEngine.Physics.Raycast(origin, direction, out RaycastHit hit, DistanceRayCast, layerMask) && hit.collider != null
                ? hit.collider.GetComponentInParent<CellModule>()
                : null;
        }

        /// <summary>
        /// Upgrades the module looked at when the interaction completes.
        /// </summary>
        public void OnCraftingStart()
        {
            if (LookedAtModule != null && buildProcessController != null)
            {
                buildProcessController.TryUpgradeModule(LookedAtModule);
            }
        }

        /// <summary>
        /// Lets go of the module looked at when the interaction stops.
        /// </summary>
        public void OnCraftingHide()
        {
            LookedAtModule = null;
        }
    }
}
