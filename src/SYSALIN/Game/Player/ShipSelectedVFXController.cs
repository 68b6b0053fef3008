using System;
using ResourceAssets;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The effects of the ship the local player has selected: told of each change of ship.
    /// </summary>
    public class ShipSelectedVFXController
    {
        public ShipLoadoutDataDef CurrentShip { get; private set; }

        public event Action<ShipLoadoutDataDef> ShipChanged;

        public void NotifyOfShipChange(ShipLoadoutDataDef ship)
        {
            CurrentShip = ship;
            ShipChanged?.Invoke(ship);
        }
    }
}
