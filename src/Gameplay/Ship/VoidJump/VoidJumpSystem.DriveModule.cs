using System.Linq;
using SYSALIN.Ship.Modules;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// The void drive among the player ship's modules; none while the ship has no drive.
        /// </summary>
        public VoidDriveModule VoidDriveModule => PlayerShip != null ? PlayerShip.ShipModules.OfType<VoidDriveModule>().FirstOrDefault() : null;
    }
}
