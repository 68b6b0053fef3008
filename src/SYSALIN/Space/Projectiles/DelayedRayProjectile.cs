/*
 * A ray projectile whose hit test waits until the shooter's phased update reaches a tick count
 * derived from ShootDelay. Until that tick, FixedUpdate returns early. After it, the inherited
 * RayProjectile step runs once, casting the ray and then destroying the projectile.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space.Projectiles
{
    public class DelayedRayProjectile : RayProjectile
    {
        public float ShootDelay;
        /// <summary>
        /// Latches to true once the delay has passed, so TimeToShoot is not checked again.
        /// </summary>
        public bool _shotMade = false;
        
        [System.NonSerialized]
        public float SourceFireRate;

        /// <summary>
        /// For example, ShootDelay 1 gives (1 + 4) / 10 = 0.5.
        /// </summary>
        public override float Lifetime => (ShootDelay + 4) / 10;

        /// <summary>
        /// The cast truncates: ShootDelay 0.5 gives 15 ticks, and 0.51 gives 15 as well.
        /// </summary>
        public int ShootDelayTicks => (int)(ShootDelay * 30);
        
        public override void Awake()
        {
            base.Awake();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FixedUpdate()
        {
            // No point in updating if we haven't initialized.
            if (Shooter == null)
                return;

            if (_destroyed)
                return;

            if (!_shotMade)
            {
                if (TimeToShoot())
                    _shotMade = true;
                else
                    return;
            }
            
            
            base.FixedUpdate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TimeToShoot()
        {
            if (Shooter == null)
                return false;

            // Compares the shooter's phased-update tick, not a global clock. A shooter that has no
            // such update running never reaches the threshold.
            return Shooter.NpcShooterCoroutinePhasedUpdate.CurrentExecutionTick >= ShootDelayTicks;
        }
    }
}
