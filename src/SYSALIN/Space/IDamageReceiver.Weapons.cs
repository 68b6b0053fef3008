using Gameplay.Damage;
using SYSALIN.Ship.Modules.Weapons;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial interface IDamageReceiver
    {
        /// <summary>
        /// Sets the receiver's hit points to the update's value by dealing the difference as
        /// damage from the source (negative infinity destroys it).
        /// </summary>
        void ReceiveDamage(HealthUpdateData update, OrbitObject source, DamageType damageType)
        {
            var damageable = DamageableElement ?? this as IDamageable;
            if (damageable == null || update == null)
                return;
            damageable.ApplyRawDamage(damageable.HitPoints - update.HitPoints, source);
        }

        /// <summary>
        /// How the weapons see the receiver now.
        /// </summary>
        TargetingState CurrentTargetingState => new TargetingState(!IsInvulnerable);
    }

    /// <summary>
    /// Whether a receiver may be targeted, with the colour the debug rays show for it (green when
    /// it may, red when it is invulnerable).
    /// </summary>
    public class TargetingState
    {
        public readonly bool Targetable;

        public TargetingState(bool targetable)
        {
            Targetable = targetable;
        }

        public Color Result => Targetable ? Color.green : Color.red;
    }
}
