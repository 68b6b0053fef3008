using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// What a thruster effect reads from its engine: whether it is pushing and how far it is
    /// boosted.
    /// </summary>
    public partial class ShipEngine
    {
        /// <summary>
        /// True while the engine pushes: a player thrust input is held or a booster burns.
        /// </summary>
        public bool IsThrusterActive => userInputsThrust || boosted;

        /// <summary>
        /// How far the engine is boosted, from 0 (not boosted) to 1: a burning booster counts as
        /// fully boosted, otherwise the applied boost level, clamped to 0..1.
        /// </summary>
        public float GetEngineBoostFactor01()
        {
            if (boosted)
            {
                return 1f;
            }
            return Mathf.Clamp01(SpeedBoost);
        }
    }
}
