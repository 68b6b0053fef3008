using SYSALIN.Ship.Tracking;
using System.Runtime.CompilerServices;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// Indicates and represents a <see cref="ScoutController"/>'s current visual cone.
    /// It allows for the ship to see where and what it sees in relation to the player.
    /// </summary>
    public class VisionCone
    {
        /// <summary>
        /// The player ship currently being targeted.
        /// </summary>
        public readonly ISpaceCraft playerShip;
        
        /// <summary>
        /// The scout controller currently representing it.
        /// </summary>
        public readonly ScoutController scoutController;
        
        /// <summary>
        /// The space ship currently being used.
        /// </summary>
        public readonly ISpaceCraft thisShip;

        public VisionCone(ISpaceCraft playerShip, ScoutController scoutController, ISpaceCraft thisShip)
        {
            this.playerShip = playerShip;
            this.scoutController = scoutController;
            this.thisShip = thisShip;
        }
        
        /// <summary>
        /// How large the angle of the vision cone is.
        /// </summary>
        public float Angle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.VisualConeAngle; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { scoutController.VisualConeAngle = value; }
        }
        
        /// <summary>
        /// How quickly it detects the player.
        /// </summary>
        public float DetectionSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.detectionSpeed; }
        }
        
        /// <summary>
        /// How large the range of the vision cone is.
        /// </summary>
        public float Range
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.VisualConeRange; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { scoutController.VisualConeRange = value; }
        }
        
        /// <summary>
        /// Should be called whenever updating vision, checks if the player is inside of the cone and performs additional calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateVision()
        {
            // Out of the cone, the angle shrinks by DetectionSpeed per second down to zero;
            // in the cone it is recomputed.
            if (!IsPlayerShipInsideCone())
            {
                Angle = Mathf.Max(Angle - DetectionSpeed * Time.deltaTime, 0f);
            }
            else
            {
                UpdateConeDimensions();
                UpdatePlayerFullySeen();
            }
            // Runs on every tick whether or not the player is seen.
            UpdateVisualDistanceCovered();
        }

        /// <summary>
        /// Returns true if the player is within this scout's cone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPlayerShipInsideCone()
        {
            var thisShipPosition = thisShip.Position;
            var playerShipPosition = playerShip.Position;
            var directionToPlayerFromThis = (playerShipPosition - thisShipPosition).normalized;
            var dotOfPlayerShipDirectionAndThisShipForwardVector = Vector3.Dot(directionToPlayerFromThis, thisShip.Transform.forward.normalized);

            // The threshold is Angle squared, so an Angle of 0.9 needs a dot above 0.81; a
            // negative Angle also squares to a positive value.
            var isPlayerShipInsideCone = dotOfPlayerShipDirectionAndThisShipForwardVector > Angle * Angle;
            
            return isPlayerShipInsideCone;
        }

        /// <summary>
        /// Updates the size of <see cref="Angle"/> and <see cref="Range"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateConeDimensions()
        {
            var distance = Vector3.Distance(playerShip.Position, thisShip.Position);

            // Positive while the scout is inside the player's signature; for example, signature
            // 1000 at distance 400 gives 600.
            Range = playerShip.Signature - distance;
            // With min 0.2, max 0.8, speed 2 and Range 600/1000: 0.2 + 0.6 * 0.4 = 0.44, capped at
            // maxVisualAngle.
            float angle = scoutController.minVisualAngle + Range / playerShip.Signature *
                       (scoutController.maxVisualAngle / scoutController.detectionSpeed);

            Angle = angle > scoutController.maxVisualAngle ? scoutController.maxVisualAngle : angle;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdatePlayerFullySeen()
        {
            // Only sets the flag to true; nothing here clears it when the player leaves.
            if (Vector3.Distance(playerShip.Position, thisShip.Position) < thisShip.Signature
                && IsPlayerShipInsideCone())
            {
                scoutController.isPlayerFullySeen = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateVisualDistanceCovered()
        {
            var distance = Vector3.Distance(playerShip.Position, scoutController.ThisShip.Position);
            // Goes negative once the player is beyond the scout's signature.
            scoutController.VisualDistanceCovered = thisShip.Signature - distance;
        }
    }
}
