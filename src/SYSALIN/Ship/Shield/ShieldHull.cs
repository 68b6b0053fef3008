using Gameplay.Damage;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Shield
{
    /// <summary>
    /// A shield segment's hit points, kept between zero and the segment's full absorption.
    /// </summary>
    public class ShieldHull
    {
        private readonly ShieldDamagable _segment;

        public ShieldHull(ShieldDamagable segment)
        {
            _segment = segment;
        }

        public float Hp => _segment.hitPoints;

        public float MaxHp => _segment.maxAbsorption;

        /// <summary>
        /// How full the shield is, from 0 to 1.
        /// </summary>
        public float Pct => MaxHp > 0f ? Hp / MaxHp : 0f;

        public void SetHitPoints(float hitPoints)
        {
            var previous = _segment.hitPoints;
            _segment.hitPoints = Mathf.Clamp(hitPoints, 0f, Mathf.Max(MaxHp, 0f));
            _segment.FireHpChangedEvent(previous, _segment.hitPoints);
        }

        /// <summary>
        /// Takes <paramref name="damage"/> off the shield; a negative amount recharges it.
        /// </summary>
        public void ApplyHitDamage(float damage)
        {
            SetHitPoints(Hp - damage);
        }

        public void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType)
        {
            ApplyHitDamage(damage);
        }

        /// <summary>
        /// Empties the shield.
        /// </summary>
        public void Kill()
        {
            SetHitPoints(0f);
        }
    }
}
