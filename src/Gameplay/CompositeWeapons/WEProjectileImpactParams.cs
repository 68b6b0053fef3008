using Gameplay.Damage;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A projectile reaching a damage receiver: the point, the part that takes the damage, the
    /// hull and unit it belongs to, and the damage.
    /// </summary>
    public class WEProjectileImpactParams : WeaponEventData
    {
        public Vector3 GlobalImpactPoint;
        public Vector3 projectileNormal;
        public IDamageable IClosedWeaponDamagable;
        public WeaponHitInfo WHInfo;
        public IDamageReceiver Hull;
        public OrbitObject Target;
        public float damage;
        public DamageType damageType;
        public CompositeWeaponModule SenderWeapon;
    }
}
