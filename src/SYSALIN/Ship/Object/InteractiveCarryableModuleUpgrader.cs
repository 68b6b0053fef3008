using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Game.SpaceObjects.Controllers;

using Photon.Pun;
using System;
using UnityEngine;


using SYSALIN.Ship.Modules;
using Debug = UnityEngine.Debug;


namespace SYSALIN.Ship.Object
{
    public class InteractiveCarryableModuleUpgrader : InteractiveCarryable
    {
        public float DistanceRayCast = 2f;
        /// <summary>
        /// Layer 20 only.
        /// </summary>
        public const int TARGET_MASK = 1 << 20;
        public BuildProcessController buildProcessController;
        public BuildSocketController buildSocketController;
        [NonSerialized] public CellModule LookedAtModule;

        public override Vector3? TargetPosition
        {
            get
            {
                if (LookedAtModule != null && IsInteracting)
                {
                    return LookedAtModule.gameObject.transform.position;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Falls back to a scene search for controllers left unassigned in the inspector.
        /// </summary>
        public override void Start()
        {
            if (buildSocketController == null)
                buildSocketController = FindObjectOfType<BuildSocketController>();

            if (buildProcessController == null)
                buildProcessController = FindObjectOfType<BuildProcessController>();
        }

        /// <summary>
        /// Calls base, so IsInteracting is cleared after stopping.
        /// </summary>
        public override void StopInteraction()
        {
            base.StopInteraction();
            OnCraftingHide();
        }

        /// <summary>
        /// While interacting, casts from this tool, then, if a module is found and the sphere check
        /// near it hits, casts again from just behind that module.
        /// </summary>
        public void LateUpdate()
        {
            if (IsInteracting)
            {
                RayCast(this.transform.position, transform.transform.forward, TARGET_MASK);
                if (LookedAtModule != null)
                {
                    Ray ray = new Ray(LookedAtModule.transform.position - LookedAtModule.transform.forward, LookedAtModule.transform.forward);
                    bool isObjectTarget = UnityEngine.Physics.SphereCast(ray, 10, out _, 10, TARGET_MASK);
                    if (isObjectTarget)
                    {
                        RayCast(LookedAtModule.transform.position - LookedAtModule.transform.forward, LookedAtModule.transform.forward, TARGET_MASK);
                    }
                }
                // Add additional ray RayCastTarget based on the first RayCastTarget
            }
        }

        /// <summary>
        /// Base clears IsInteracting before crafting starts.
        /// </summary>
        public override void CompleteInteraction()
        {
            base.CompleteInteraction();
            OnCraftingStart();
        }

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

        public override void OnDrawGizmos()
        {
            Debug.DrawRay(this.transform.position, transform.transform.forward, Color.white);
            if (LookedAtModule)
            {
                Debug.DrawRay(LookedAtModule.transform.position - LookedAtModule.transform.forward, LookedAtModule.transform.forward, Color.red);
            }
        }
    }
}
