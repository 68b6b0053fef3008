using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The stats a carried weapon shows in its socket's context info: damage, ranges, the speed
    /// threshold and bonuses, and whether it is reloading.
    /// </summary>
    public class WeaponStats : MonoBehaviour
    {
        /// <summary>
        /// Damage of one shot.
        /// </summary>
        [SerializeField] public float Value;

        [SerializeField] public float OptimalRange;

        [SerializeField] public float MaxRange;

        /// <summary>
        /// The target speed at or under which the weapon does its best.
        /// </summary>
        [SerializeField] public float BestCaseSpeed;

        [SerializeField] public float InterceptSpeedBonus = 1f;

        [SerializeField] public float TargetSpeedBonus = 1f;

        /// <summary>
        /// True while the weapon reloads after firing.
        /// </summary>
        public bool IsOnCooldown;

        /// <summary>
        /// True while the target's speed meets the speed threshold.
        /// </summary>
        public bool SpeedConditionsFulfilled;

        /// <summary>
        /// Seconds the weapon takes to reload.
        /// </summary>
        [SerializeField] public float RechargeTime;

        /// <summary>
        /// The damage shown in tooltips: the damage of one shot.
        /// </summary>
        public float TooltipDamageValue => Value;
    }
}
