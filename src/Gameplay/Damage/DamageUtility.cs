using UnityEngine;

namespace Gameplay.Damage
{
    /// <summary>
    /// Turning damage rates into the damage of one step.
    /// </summary>
    public static class DamageUtility
    {
        /// <summary>
        /// The damage a rate per second deals over the step, at the game's current time scale.
        /// </summary>
        public static float CalculateDamageWithTimeScale(float damagePerSecond, float deltaTime)
        {
            return damagePerSecond * deltaTime * Time.timeScale;
        }
    }
}
