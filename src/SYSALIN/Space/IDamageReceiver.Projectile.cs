using UnityEngine;

namespace SYSALIN.Space
{
    public partial interface IDamageReceiver
    {
        /// <summary>
        /// Takes the hit of a projectile: its damage and damage type, dealt by the source at the
        /// point of impact. An object that is no projectile, or a hit without a source, does
        /// nothing.
        /// </summary>
        void ReceiveDamage(IDamageSource source, GameObject projectileObject, int layer, Vector3 point, Quaternion rotation)
        {
            if (projectileObject == null || !(source is OrbitObject attacker)
                || !projectileObject.TryGetComponent(out LegacyWeaponProjectile projectile))
            {
                return;
            }

            float damage = CalculateRawDamage(projectile.damage, attacker, projectile.damageType, point, rotation);
            InformOfHit(this, damage, attacker, projectile.ImpactSize, projectile.damageType, point, rotation, attacker.AmOwner);
        }
    }
}
