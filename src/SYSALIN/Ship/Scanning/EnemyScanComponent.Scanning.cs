using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Ship.Scanning
{
    public partial class EnemyScanComponent
    {
        private bool _isScanned;

        /// <summary>
        /// Whether this scanner has the player's ship in its scan; its controller clears it when
        /// the ship leaves the scan range, which takes this scanner off the ship's scanning enemies.
        /// </summary>
        public bool isScanned
        {
            get => _isScanned;
            set
            {
                if (_isScanned && !value)
                {
                    PlayerShipScan?.RemoveEnemyScanning(GetComponent<ISpaceCraft>());
                }
                _isScanned = value;
            }
        }

        /// <summary>
        /// The scan of the local player's ship: the enemies scanning it.
        /// </summary>
        public static EnemyScanComponent PlayerShipScan
        {
            get
            {
                var ship = PlayerControlledShip.LocalPlayerShip;
                return ship != null ? ship.GetComponent<EnemyScanComponent>() : null;
            }
        }

        /// <summary>
        /// Takes the player's ship into this scanner's scan: the ship's scan lists this scanner's
        /// craft among the enemies scanning it (once, until the scan is cleared).
        /// </summary>
        public void ScanForPlayer()
        {
            if (_isScanned)
            {
                return;
            }

            _isScanned = true;
            PlayerShipScan?.AddEnemyScanning(GetComponent<ISpaceCraft>());
        }
    }
}
