using UnityEngine;

namespace SYSALIN.Core
{
    /// <summary>
    /// A pooled projectile shown on every client: once fired it flies straight on at its speed
    /// until its lifetime ends, then goes back to the pool inactive.
    /// </summary>
    public class ClientProjectile : MonoBehaviour
    {
        [SerializeField]
        public float speed = 500f;
        [SerializeField]
        public float lifetime = 3f;

        public float Damage;
        public float EnergyDamage;
        public int LauncherId;

        /// <summary>
        /// The id of the target the projectile was fired at, so the client can tell which system
        /// it heads for.
        /// </summary>
        public int TargetSystemId;

        /// <summary>
        /// The aim the projectile was fired with.
        /// </summary>
        public Transform Aim;

        public bool IsFlying { get; private set; }

        public float _firedAt;

        public void SetStats(float damage, float energyDamage)
        {
            Damage = damage;
            EnergyDamage = energyDamage;
        }

        public void SetLauncherId(int launcherId)
        {
            LauncherId = launcherId;
        }

        public void Fire(Transform aim)
        {
            Aim = aim;
            _firedAt = Time.time;
            IsFlying = true;
            gameObject.SetActive(true);
        }

        public void Update()
        {
            if (!IsFlying)
            {
                return;
            }

            transform.position += transform.forward * (speed * Time.deltaTime);
            if (Time.time - _firedAt >= lifetime)
            {
                IsFlying = false;
                gameObject.SetActive(false);
            }
        }
    }
}
