/*
 * A projectile whose whole flight is one hit test. On the first FixedUpdate after it has a
 * shooter, it tests for collision from its current position along its forward direction, sends
 * effects only when this client owns it, and then destroys itself whether or not it hit. Awake
 * turns DecayTime into LifeDurationTicks; for example, 0.1 s at a 0.02 s tick gives 5.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;
using Action = System.Action;

namespace SYSALIN.Space.Projectiles
{
    /// <summary>
    /// A very fast projectile that generates immediate rays to be processed by the server
    /// </summary>
    public class RayProjectile : SyncedProjectile
    {
        public bool Penetrating;
        public float DecayTime;
        
        public UnityEngine.Events.UnityEvent<Vector3> OnFire;
        
        /// <summary>
        /// The lifetime is a single physics tick.
        /// </summary>
        public override float Lifetime => fixedDeltaTime;
        
        
        public virtual void Awake()
        {
            LifeDurationTicks = Mathf.RoundToInt(DecayTime / fixedDeltaTime);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FixedUpdate()
        {
            // No point in updating if we haven't initialized.
            if (Shooter == null)
                return;

            if (_destroyed)
                return;

            // Effects are sent only from the client whose ServerId equals the owner's actor
            // number. Other clients still run the test.
            if (CheckForCollision(transform.position, transform.forward) && ServerId == PhotonView.OwnerActorNr)
            {
                SendCollisionEffects();
            }
            
            // Runs whether or not anything was hit, so the projectile never survives past its
            // first active tick.
            DestroyProjectile();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CheckForCollision(Vector3 startPoint, Vector3 direction)
        {
            // Forwards to the base test, leaving a point that subclasses can override.
            return base.CheckForCollision(startPoint, direction);
        }
    }
}
