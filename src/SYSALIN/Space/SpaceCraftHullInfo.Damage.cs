using System;
using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The hull as something that takes hits: damage goes to the craft, and the craft's damage
    /// event is heard through the hull.
    /// </summary>
    public partial class SpaceCraftHullInfo
    {
        public float Hp => CurrentHp;

        public event Action<float, Vector3, OrbitObject, DamageType> DamageReceived
        {
            add { if (_craft != null) _craft.DamageReceived += value; }
            remove { if (_craft != null) _craft.DamageReceived -= value; }
        }

        /// <summary>
        /// Hits the craft at its own position; a negative amount mends the hull.
        /// </summary>
        public void ApplyHitDamage(float damage, OrbitObject source = null, DamageType damageType = null)
        {
            if (_craft == null)
            {
                return;
            }

            _craft.ApplyHitDamage(damage, source, damageType, _craft.transform.position, _craft.transform.rotation);
        }
    }
}
