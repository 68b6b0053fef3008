using UnityEngine;

using SYSALIN.Client.Player.Interactions;
using SYSALIN.Objects;

using Photon.Pun;
using ResourceAssets;
using SYSALIN.Game.Player;
using System;
using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Modules;

using DG.Tweening;
using Gameplay.Utilities;

using Photon.Pun.UtilityScripts;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Modules;
using SYSALIN.Core;
using SYSALIN.Ship.Hull;
using Debug = UnityEngine.Debug;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Copy tool: tracks the carryable being looked at and maps it to the GUID of what a copy would
    /// produce.
    /// </summary>
    public class InteractiveCarryableItemCopier : InteractiveCarryable
    {
        public CarryableObject lookedAtCarryable;
        public LocalPlayer player;
        /// <summary>
        /// Offset added to the target's world position before it is used as the bone's local
        /// position.
        /// </summary>
        [SerializeField] public Vector3 targetVfxOffset = new Vector3(0f, -2.74f, -0.77f);

        public override Vector3? TargetPosition
        {
            get
            {
                if (lookedAtCarryable != null && IsInteracting)
                {
                    return lookedAtCarryable.gameObject.transform.position + targetVfxOffset;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Swapping is allowed only while a target carryable is set.
        /// </summary>
        public override bool AllowSwapping => lookedAtCarryable;

        public override void StartInteraction()
        {
            base.StartInteraction();
        }

        /// <summary>
        /// Calls base, so IsInteracting is cleared and OnStoppedInteraction is raised.
        /// </summary>
        public override void StopInteraction()
        {
            if (player.CineCameraController)
                player.CineCameraController.SetMouseSensitivityTemporary(1f, false, endInteraction: false);
            base.StopInteraction();
        }

        public bool TryGetCarryableTarget(AbstractInteractable interactable, out CarryableObject carryableObject)
        {
            CarryableObject target=null;

            // A target counts only when it has a carryable parent that is carryable and allows
            // copy generation; otherwise the out value may be null or rejected.
            bool isObjectTarget = interactable != null && interactable.TryGetComponentInParent(out target) && target.IsCarryable && target.AllowCopyGeneration;
            carryableObject = target;

            return isObjectTarget;
        }

        public void LateUpdate()
        {
            if (IsInteracting && lookedAtCarryable != null)
            {
                // Add additional ray RayCastTarget based on the first RayCastTarget
                Ray ray = new Ray(lookedAtCarryable.transform.position - lookedAtCarryable.transform.forward, lookedAtCarryable.transform.forward);
                // Sphere cast of radius 10 and length 10, starting one unit behind the current
                // target along its forward, restricted to the carryable layer.
                bool isObjectTarget = UnityEngine.Physics.SphereCast(ray, 10, out RaycastHit hit, 10, 1 << CarryableObject.CarryableMask);
                if (isObjectTarget && hit.collider.TryGetComponentInParent(out CarryableObject carryableObject) && carryableObject.IsCarryable && carryableObject.AllowCopyGeneration)
                {
                    lookedAtCarryable = carryableObject;
                }
            }
        }

        /// <summary>
        /// Type checks run in order: contract holder, then resource container, then cell module;
        /// the first match decides.
        /// </summary>
        public GUIDUnion GetGuidOfCopyableCarryable(CarryableObject targetCarryable)
        {
            if (targetCarryable as ContractHolder != null)
            {
                var contractHolder = targetCarryable as ContractHolder;
                return GUIDUnion.From(contractHolder.RawContract);
            }

            if (targetCarryable as ResourceContainer != null)
            {
                var ammoContainer = targetCarryable as ResourceContainer;
                return GUIDUnion.From(ammoContainer.resourceType);
            }

            if (targetCarryable.GetComponent<CellModule>() != null)
            {
                var template = targetCarryable.GetComponent<CellModule>();
                return template.ContainerGuid;
            }

            
            // Unknown types are logged and fall back to a fixed standard object so callers always
            // get a GUID.
            Log.CError(nameof(GetGuidOfCopyableCarryable), $"Unknown GUID type: {targetCarryable}");
            return GUIDUnion.From(CloneStarObjects.Instance.Mon4Standard);
        }

        /// <summary>
        /// The master spawns the copy of the looked-at carryable beside it.
        /// </summary>
        public override void CompleteInteraction()
        {
            if (lookedAtCarryable != null && PhotonNetwork.IsMasterClient)
            {
                var source = lookedAtCarryable.transform;
                SYSALIN.Game.Scenarios.SpawnUtils.SpawnCarryable(GetGuidOfCopyableCarryable(lookedAtCarryable), source.position + source.up, source.rotation);
            }
            base.CompleteInteraction();
        }
    }
}
