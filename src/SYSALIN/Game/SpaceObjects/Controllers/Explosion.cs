using Gameplay.Damage;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// A blast: every orbit object within its radius takes its damage, less the farther it is.
    /// </summary>
    public static class Explosion
    {
        /// <summary>
        /// Damages every object in the radius but the source's own: full damage at the centre
        /// down to none at the edge. Friendly objects are spared unless friendlyFire is set.
        /// Returns how many objects were hit.
        /// </summary>
        public static int Create(Vector3 position, float radius, Vector3 direction, float damage, Component source, bool friendlyFire, DamageType damageType)
        {
            OrbitObject sourceObject = source != null ? source.GetComponent<OrbitObject>() : null;
            Quaternion rotation = direction == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(direction);
            int hits = 0;
            foreach (var target in UnityEngine.Object.FindObjectsOfType<OrbitObject>())
            {
                if (target == sourceObject || target.IsDestroyed)
                {
                    continue;
                }
                if (!friendlyFire && sourceObject != null && target.Faction == sourceObject.Faction)
                {
                    continue;
                }
                float distance = Vector3.Distance(target.Position, position);
                if (distance > radius)
                {
                    continue;
                }
                float falloff = radius > 0f ? 1f - distance / radius : 1f;
                target.ApplyHitDamage(damage * falloff, sourceObject, damageType, position, rotation, friendlyFire);
                hits++;
            }
            return hits;
        }
    }
}
