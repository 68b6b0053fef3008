/*
 * Raises a signature multiplier and drives enemy scanning according to how far away the local
 * player's ship is. Each FixedUpdate passes the radius-adjusted distance to that ship to both
 * steps. Within 25000, the multiplier compounds and, on the master client, the scan component
 * scans. Beyond 25000, the multiplier resets to 1 and, on the master client, the scan flag is
 * cleared.
 */
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using Gameplay;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class ScanningEnemyController : NpcController<SpaceCraft>
    {
        [SerializeField]
        public float scanRadius;

        /// <summary>
        /// how much signature should increase per second.
        /// </summary>
        [SerializeField]
        public float signatureMultiplierIncreasePerSecond;

        public float playerShipSignatureMultiplier;

        public EnemyScanComponent scanComponent;

        #region Methods

        #region Base
        
        public void FixedUpdate()
        {
            UpdateSignature(OrbitObject.OrbitLogic.DistanceWithRadius(PlayerControlledShip.LocalPlayerShip?.OrbitLogic));
            UpdateScanning(OrbitObject.OrbitLogic.DistanceWithRadius(PlayerControlledShip.LocalPlayerShip?.OrbitLogic));
        }

        public override void Start()
        {
            base.Start();
            
            if (scanComponent == null)
            {
                // Falls back to the component on this object when none is assigned.
                scanComponent = GetComponent<EnemyScanComponent>();
            }
        }
        #endregion Base

        #region new
        public void UpdateScanning(float distance)
        {
            if (!NetHook.IsMasterClient)
            {
                return;
            }
            if (distance > 25000)
            {
                scanComponent.isScanned = false;
            }
            else
            {
                scanComponent?.ScanForPlayer();
            }
        }
        
        public void UpdateSignature(float distance)
        {
            // Compounds once per fixed step by signatureMultiplierIncreasePerSecond / 50; at 0.5
            // per second, each step multiplies by 1.01, giving about 1.64 after 50 steps.
            if (distance <= 25000)
                playerShipSignatureMultiplier *= 1 + (this.signatureMultiplierIncreasePerSecond / 50);
            else
                playerShipSignatureMultiplier = 1;
        }
        #endregion new
        #endregion Methods
    }
}
