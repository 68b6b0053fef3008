/*
 * Damages the target's host each update, only on the client that owns it, scaled by deltaTime so
 * that damagePerTick works as a per-second rate.
 */
using Gameplay.Damage;

namespace SYSALIN.Space
{
    public class DamageOverTime : Effect
    {
        public float damagePerTick;

        public override void OnActivated(OrbitObject o)
        {
            
        }

        public override void OnUpdate(OrbitObject o, float deltaTime)
        {
            if (o.host && o.host.AmOwner)
            {
                o.host.Damage(damagePerTick * deltaTime, DamageType.None, o);
            }
        }
    }
}
