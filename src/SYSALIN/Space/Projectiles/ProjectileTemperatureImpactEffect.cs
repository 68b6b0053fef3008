using System.Runtime.CompilerServices;
using SYSALIN.Client;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space.Projectiles
{
    public class ProjectileTemperatureImpactEffect : MonoBehaviour
    {
        [SerializeField] public float temperatureShiftOnHit;
        public SyncedProjectile _projectile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            _projectile = GetComponent<SyncedProjectile>();
            _projectile.DamagableHitEvent.AddListener(DamagableHit);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            _projectile.DamagableHitEvent.RemoveListener(DamagableHit);
        }
        
        /// <summary>
        /// Apply temperature changes when the projectile connects
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DamagableHit(OrbitObject obj)
        {
            if (obj is PlayerControlledShip playerShip)
            {
                ApplyTemperatureChange(playerShip, temperatureShiftOnHit);
            }
        }

        /// <summary>
        /// Applies and calculation for temperature change
        /// </summary>
        /// <param name="playerShip">Player ship to apply the heat change to</param>
        /// <param name="change">Temperature shift to apply</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyTemperatureChange(PlayerControlledShip playerShip, float change)
        {
            // The configured shift is multiplied by 5 before it is added to the ship's
            // temperature.
            playerShip.Temperature.Value += change * 5;
        }
    }
}
