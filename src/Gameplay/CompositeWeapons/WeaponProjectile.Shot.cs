using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A shot's timing and where it left from, for controllers that fire the projectile
    /// themselves.
    /// </summary>
    public abstract partial class WeaponProjectile
    {
        /// <summary>
        /// The transform the shot left from, and its position then.
        /// </summary>
        [System.NonSerialized]
        public Transform spawnTransform;

        [System.NonSerialized]
        public Vector3 spawnPosition;

        [System.NonSerialized]
        public float shotTimeStamp = float.NegativeInfinity;

        /// <summary>
        /// Seconds since the shot was fired.
        /// </summary>
        public float TimeShot => Time.time - shotTimeStamp;

        /// <summary>
        /// Marks the start of a new shot.
        /// </summary>
        public void Shot()
        {
            shotTimeStamp = Time.time;
        }

        public void ResetTimeShot()
        {
            shotTimeStamp = Time.time;
        }

        /// <summary>
        /// Ticks the shot with the time offset.
        /// </summary>
        public void Shoot(float timeOffset)
        {
            ShootTick(timeOffset);
        }
    }
}
