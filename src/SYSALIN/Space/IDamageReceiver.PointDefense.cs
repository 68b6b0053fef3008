using System.Runtime.CompilerServices;
using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Space
{
    public partial interface IDamageReceiver
    {
        /// <summary>
        /// How many point-defense turrets are locked onto the receiver now, kept per receiver.
        /// </summary>
        int TargetedBy
        {
            get => TargetedByCounts.GetValue(this, _ => new StrongBox<int>()).Value;
            set => TargetedByCounts.GetValue(this, _ => new StrongBox<int>()).Value = value;
        }

        private static readonly ConditionalWeakTable<IDamageReceiver, StrongBox<int>> TargetedByCounts =
            new ConditionalWeakTable<IDamageReceiver, StrongBox<int>>();

        /// <summary>
        /// How far the receiver's body reaches from its centre: the widest of its colliders'
        /// bounds; 0 without colliders.
        /// </summary>
        float physicalRadius
        {
            get
            {
                float radius = 0f;
                if (GameObject != null)
                {
                    foreach (var collider in GameObject.GetComponentsInChildren<Collider>())
                    {
                        radius = Mathf.Max(radius, collider.bounds.extents.magnitude);
                    }
                }
                return radius;
            }
        }

        /// <summary>
        /// Takes the damage as a hit of its type at the receiver's own place, with no source.
        /// </summary>
        void GetDamage(DamageData damageData)
        {
            if (damageData == null || Transform == null)
            {
                return;
            }
            ApplyHitDamage(damageData.Amount, null, damageData.DamageType, Transform.position, Transform.rotation);
        }
    }
}
