using Gameplay.Damage;
using Photon.Pun;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class LegacyWeaponProjectile
    {
        /// <summary>
        /// The network id the projectile is known by in its sector.
        /// </summary>
        public int GetOrbitObjectId() => GetId();

        /// <summary>
        /// Deals the projectile's damage of the given type to the craft it hit, at the point of
        /// impact, in the name of the craft that fired it.
        /// </summary>
        public void ApplyDamage(SpaceCraft target, Vector3 point, Quaternion rotation, DamageType type)
        {
            if (target == null)
            {
                return;
            }

            OrbitObject source = Owner != null ? (OrbitObject)Owner : this;
            float dealt = target.CalculateRawDamage(damage, source, type, point, rotation);
            target.ApplyHitDamage(damage, source, type, point, rotation);
            target.InformOfHit(target, dealt, source, ImpactSize, type, point, rotation, source.AmOwner);
        }

        /// <summary>
        /// With explosive damage on, every damageable object of the sector within the blast radius
        /// takes the explosive damage, weakened with distance by the falloff curve (linearly when
        /// there is none). The projectile and the craft that fired it are spared.
        /// </summary>
        public void ApplyExplosiveDamage()
        {
            if (!doExplosiveDamage || explosiveRadius <= 0f || sector == null)
            {
                return;
            }

            OrbitObject source = Owner != null ? (OrbitObject)Owner : this;
            Vector3 centre = transform.position;
            foreach (OrbitObject orbitObject in sector.SpaceObjects.ToArray())
            {
                if (orbitObject == null || orbitObject == this || orbitObject == Owner || !(orbitObject is IDamageReceiver receiver))
                {
                    continue;
                }

                float distance = Vector3.Distance(centre, orbitObject.transform.position);
                if (distance > explosiveRadius)
                {
                    continue;
                }

                float along = distance / explosiveRadius;
                float falloff = explosiveFalloff != null && explosiveFalloff.length > 0 ? explosiveFalloff.Evaluate(along) : 1f - along;
                float dealt = receiver.CalculateRawDamage(explosiveDamage * falloff, source, damageType, orbitObject.transform.position, transform.rotation);
                if (orbitObject is SpaceCraft)
                {
                    // A craft's InformOfHit only reports the hit; other objects take the damage in it.
                    receiver.ApplyHitDamage(explosiveDamage * falloff, source, damageType, orbitObject.transform.position, transform.rotation);
                }
                receiver.InformOfHit(receiver, dealt, source, ImpactSize, damageType, orbitObject.transform.position, transform.rotation, source.AmOwner);
            }
        }

        public void ProjectileHit(IOrbitObject hitObject)
        {
            ProjectileHit(hitObject, transform.position);
        }

        /// <summary>
        /// The projectile explodes at the point of impact: the listeners are told, then the
        /// projectile is removed, over the network where it has a view.
        /// </summary>
        public void ProjectileHit(IOrbitObject hitObject, Vector3 point)
        {
            transform.position = point;
            OnHitExplode?.Invoke();

            PhotonView view = GetView();
            if (view == null)
            {
                Destroy(gameObject);
            }
            else if (view.IsMine)
            {
                PhotonNetwork.Destroy(view);
            }
        }
    }
}
