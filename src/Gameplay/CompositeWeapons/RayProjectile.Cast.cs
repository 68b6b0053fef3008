using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The ray's cast: everything on the target layers along the ray, up to its range, is hit.
    /// </summary>
    public partial class RayProjectile
    {
        public void CastAndDamageTarget()
        {
            var hits = Physics.RaycastAll(transform.position, transform.forward, Range, TARGET_MASK);
            foreach (var hit in hits)
            {
                TryHit(hit);
            }
        }
    }
}
