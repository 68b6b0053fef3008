using Gameplay.Damage;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A weapon's projectile hitting something that takes hits: where and how hard, and the
    /// damage it carries.
    /// </summary>
    public class WEHitParams : WeaponEventData
    {
        public IHitReceiver Target;
        public Vector3 ImpactPoint;
        public Vector3 Normal;
        public float hitForce;
        public float damage;
        public OrbitObject Sender;
        public DamageType damageType;
    }
}
