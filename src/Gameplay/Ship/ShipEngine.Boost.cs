using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// A thruster booster's push: the boost level and how long it lasts, the boosting flag and
    /// how fast the ship steadies itself meanwhile.
    /// </summary>
    public partial class ShipEngine
    {
        /// <summary>
        /// The boost level now applied; 0 when the ship is not boosted.
        /// </summary>
        public float SpeedBoost { get; private set; }

        /// <summary>
        /// The game time at which the boost ends; no end while the boost was given no duration.
        /// </summary>
        public float SpeedBoostEndTime { get; private set; } = float.PositiveInfinity;

        /// <summary>
        /// Scales how fast the ship steadies itself; 1 is the usual rate.
        /// </summary>
        public float StabilizationSpeedMultiplier { get; private set; } = 1f;

        /// <summary>
        /// Applies the boost level, for the duration given (seconds) or until the next call when
        /// none is given; a level of 0 ends the boost.
        /// </summary>
        public void BoostSpeed(float level, float duration = 0f)
        {
            SpeedBoost = level;
            SpeedBoostEndTime = level > 0f && duration > 0f ? Time.time + duration : float.PositiveInfinity;
        }

        public void SetBoosting(bool boosting)
        {
            if (boosted == boosting)
            {
                return;
            }
            boosted = boosting;
            OnBoostedStateChanged?.Invoke();
        }

        public void SetStabilizationSpeedMultiplier(float multiplier)
        {
            StabilizationSpeedMultiplier = multiplier;
        }
    }
}
