using Gameplay.Utilities;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The part of a targeted object through which NPC abilities hurt it: the damage it is dealt
    /// goes to the damageable element of its object.
    /// </summary>
    public class NpcLogic : MonoBehaviour
    {
        /// <summary>
        /// Deals the damage to this object's damageable element (its own, else that of the orbit
        /// object it belongs to); an object with none takes nothing.
        /// </summary>
        public void DealDamage(ModifiableFloat damage)
        {
            if (damage == null)
            {
                return;
            }
            IDamageable target = GetComponent<IDamageable>();
            if (target == null)
            {
                OrbitObject orbitObject = GetComponentInParent<OrbitObject>();
                if (orbitObject != null && orbitObject.Owner != null)
                {
                    target = orbitObject.Owner.GetComponent<IDamageable>();
                }
            }
            DamageInstance.Instantiate(damage, null, this).ApplyDamageTo(target);
        }
    }
}
