using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSpinningUp
    {
        /// <summary>
        /// Degrees per second the ship turns around its forward axis at the end of spin-up.
        /// </summary>
        public const float FULL_SPIN_RATE = 360.0f;

        /// <summary>
        /// Sets the spin to grow from nothing to the full rate over the spin-up time; called on
        /// entry and whenever the destination's modifiers change.
        /// </summary>
        public void UpdateSpinRates(object modifier)
        {
            float progress = enterTimestamp < 0
                ? 0f
                : Mathf.Clamp01((GetNetworkTimestamp() - enterTimestamp) / (float)SPIN_UP_TIME_MS);

            System.SpinRates = new Vector3(0f, 0f, FULL_SPIN_RATE * progress);
        }

        /// <summary>
        /// The client running the jump turns the ship by the spin rates.
        /// </summary>
        public void ApplySpinUpForce()
        {
            UpdateSpinRates(null);

            if (!System.Master.IsMasterClient || System.ship == null || System.ship.Rigidbody == null)
            {
                return;
            }

            System.ship.Rigidbody.AddRelativeTorque(System.SpinRates * Mathf.Deg2Rad, ForceMode.Acceleration);
        }
    }
}
