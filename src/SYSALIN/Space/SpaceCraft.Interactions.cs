using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The ship's interaction points (clickers) the local player can reach.
        /// </summary>
        public List<ClickerInteractable> interactionPointsList = new List<ClickerInteractable>();

        private InteractionRaycaster _interactionRaycaster;

        /// <summary>
        /// Finds the closest of this ship's interaction points for the local player.
        /// </summary>
        public InteractionRaycaster interactionRaycaster => _interactionRaycaster ??= new InteractionRaycaster(this);

        /// <summary>
        /// Where the local player is boarded on this ship.
        /// </summary>
        public ShipBoardingPosition BoardingPosition { get; } = new ShipBoardingPosition();
    }

    /// <summary>
    /// The local player's boarding slot on a ship: whether it is an infantry room slot, and the
    /// helm slot, which one player can claim at a time.
    /// </summary>
    public class ShipBoardingPosition
    {
        public bool IsInfantryRoomSlot { get; set; }

        public bool helmSlotClaimed;

        public bool CanClaimHelmBoardingSlot() => !helmSlotClaimed;
    }

    /// <summary>
    /// Picks the clickable interaction point of a ship closest to the main camera's view ray and
    /// hands it to the local environment-interact ability.
    /// </summary>
    public class InteractionRaycaster
    {
        public readonly SpaceCraft ship;
        public float maxDistance = 3f;

        public InteractionRaycaster(SpaceCraft ship)
        {
            this.ship = ship;
        }

        /// <summary>
        /// Returns the clickable point within reach in front of the camera nearest the view ray (the
        /// smallest angle to it; null if none), highlights it alone and sets it as the ability's
        /// current interactable, stopping the ability held open on another.
        /// </summary>
        public ClickerInteractable GetClosestInteraction()
        {
            var camera = Camera.main;
            if (camera == null)
            {
                return null;
            }
            var origin = camera.transform.position;
            var forward = camera.transform.forward;
            ClickerInteractable closest = null;
            var best = float.MaxValue;
            foreach (var point in ship.interactionPointsList)
            {
                if (point == null || !point.isClickable)
                {
                    continue;
                }
                var offset = point.transform.position - origin;
                var distance = offset.magnitude;
                if (distance > maxDistance || Vector3.Dot(offset, forward) <= 0f)
                {
                    continue;
                }
                var angle = Vector3.Angle(forward, offset);
                if (angle < best)
                {
                    best = angle;
                    closest = point;
                }
            }
            var ability = UnityEngine.Object.FindObjectOfType<Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion>()?.GetAbility<EnvironmentInteract>();
            if (ability != null)
            {
                if (ability.IsActive && ability.currentInteractable != closest)
                {
                    ability.StopAbility();
                }
                ability.currentInteractable = closest;
            }
            foreach (var point in ship.interactionPointsList)
            {
                if (point != null)
                {
                    point.Activated = point == closest;
                }
            }
            return closest;
        }
    }
}
