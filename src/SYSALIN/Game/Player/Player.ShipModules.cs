using SYSALIN.Ship.Modules;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The modules of the ship the player is aboard; null while the player is on no ship.
        /// </summary>
        public ShipModuleCollection _shipModules
        {
            get
            {
                var ship = CurrentShip;
                return ship != null ? new ShipModuleCollection(ship.GetComponentsInChildren<CellModule>()) : null;
            }
        }
    }
}
