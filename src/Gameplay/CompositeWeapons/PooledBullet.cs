using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A projectile fired as copies of one bullet prefab taken from a pool that is filled ahead:
    /// ReservedPoolSize copies are kept, and a shot takes the oldest one and sends it off.
    /// </summary>
    public class PooledBullet : WeaponProjectile
    {
        public GameObject BulletPrefab;

        public int ReservedPoolSize = 8;

        private readonly Queue<GameObject> pool = new Queue<GameObject>();

        public override bool PersistentProjectile => false;

        public int PooledCount => pool.Count;

        public override void ShootTick(float timeOffset)
        {
            var bullet = TakeBullet();
            if (bullet == null)
                return;

            bullet.transform.position = transform.position + transform.forward * (Speed * timeOffset);
            bullet.transform.rotation = transform.rotation;
            bullet.SetActive(true);
            pool.Enqueue(bullet);
        }

        /// <summary>
        /// The oldest bullet once the pool is full, else a new copy while there is a prefab.
        /// </summary>
        public GameObject TakeBullet()
        {
            if (pool.Count >= Mathf.Max(1, ReservedPoolSize))
                return pool.Dequeue();

            return BulletPrefab != null ? Instantiate(BulletPrefab) : null;
        }
    }
}
