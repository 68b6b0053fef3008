using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial class LegacyWeaponProjectile
    {
        /// <summary>
        /// The data the projectile was fired with; empty when none was given.
        /// </summary>
        public Dictionary<byte, object> InstantiationData { get; private set; } = new Dictionary<byte, object>();

        /// <summary>
        /// What the projectile flies toward; null when fired straight.
        /// </summary>
        public IOrbitObject Target { get; set; }

        public void Initialize(Dictionary<byte, object> instantiationData)
        {
            InstantiationData = instantiationData ?? new Dictionary<byte, object>();
        }

        /// <summary>
        /// Sends the projectile toward the target for the owner.
        /// </summary>
        public void Init(IOrbitObject target, SpaceCraft owner)
        {
            Target = target;
            Owner = owner;
        }

        /// <summary>
        /// The projectile no longer collides with that collider.
        /// </summary>
        public void IgnoreCollider(Collider other)
        {
            if (other == null)
                return;
            foreach (var own in GetComponentsInChildren<Collider>())
            {
                UnityEngine.Physics.IgnoreCollision(own, other);
            }
        }
    }
}
