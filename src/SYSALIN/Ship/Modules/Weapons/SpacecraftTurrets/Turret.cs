using System;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
    /// <summary>
    /// A spacecraft's turret: it tracks a target (or idles), turns towards the point it looks at,
    /// and fires only while powered. Subclasses choose the projectile and how a salvo goes.
    /// </summary>
    public abstract partial class Turret : MonoBehaviour
    {
        [SerializeField] public TurretMode turretMode = TurretMode.Idle;

        /// <summary>
        /// The target the controller assigned; <see cref="currentTarget"/> is the one now tracked.
        /// </summary>
        public OrbitObject target;
        public OrbitObject currentTarget;

        /// <summary>
        /// World point the turret turns towards.
        /// </summary>
        public Vector3 turretLook;

        private bool _isPowered;

        /// <summary>
        /// Raised with the new state whenever the turret gains or loses power.
        /// </summary>
        public event Action<bool> PoweredStateChanged;

        /// <summary>
        /// Asked when the turret is powered up; each answer tells whether the listener's ability
        /// is powered.
        /// </summary>
        public event Func<bool> OnTurretPowerInitiated;

        public bool IsPowered => _isPowered;

        public virtual void Start()
        {
        }

        /// <summary>
        /// Keeps the tracked target and the look point in step with the assigned target.
        /// </summary>
        public virtual void Update()
        {
            if (turretMode == TurretMode.Tracking && currentTarget != null)
            {
                turretLook = currentTarget.transform.position;
            }
        }

        /// <summary>
        /// Powers the turret up or down; listeners hear of it only when the state changes.
        /// </summary>
        public void SetPowered(bool isPowered)
        {
            if (_isPowered == isPowered) return;
            _isPowered = isPowered;
            if (isPowered) OnTurretPowerInitiated?.Invoke();
            PoweredStateChanged?.Invoke(isPowered);
        }

        /// <summary>
        /// Sets the target and switches to tracking it, or back to idle when null.
        /// </summary>
        public void SetTarget(OrbitObject newTarget)
        {
            target = newTarget;
            turretMode = newTarget == null ? TurretMode.Idle : TurretMode.Tracking;
        }

        /// <summary>
        /// Called for each projectile this turret fired.
        /// </summary>
        public virtual void ProjectileSpawned(SyncedProjectile projectile)
        {
        }

        public virtual SyncedProjectile GetProjectilePrefab()
        {
            return null;
        }
    }
}
