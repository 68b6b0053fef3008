using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Provides only a fire event and a spawn point for projectiles.
    /// </summary>
    public class LegacyWeaponBarrel
        : SYSALIN.AbstractCloneStarObject
    {
        public UnityEvent OnFire;

        public Transform ProjectileSpawnTransform;

        /// <summary>
        /// Seconds between the barrel's shots.
        /// </summary>
        public float firingRate = 1f;

        /// <summary>
        /// Seconds until the barrel may fire again.
        /// </summary>
        public float currentFiringCooldown;

        /// <summary>
        /// How many shots the barrel fires before it needs ammunition again.
        /// </summary>
        public int firingCount;

        /// <summary>
        /// Where ammunition sockets and effects attach to the barrel; the barrel itself when unset.
        /// </summary>
        public Transform attachPoint;

        public Transform AttachPoint => attachPoint != null ? attachPoint : transform;
    }
}
