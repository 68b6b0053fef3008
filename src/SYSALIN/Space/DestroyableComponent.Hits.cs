using BufferedEvents.Impacts;
using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class DestroyableComponent
    {
        /// <summary>
        /// A hit computed by ApplyHitDamage reaches this component: its hit points drop by the
        /// damage already worked out.
        /// </summary>
        public void InformOfHit(IDamageReceiver target, float damage, OrbitObject source, ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool isMine = false)
        {
            ApplyRawDamage(damage, source);
        }
    }
}
