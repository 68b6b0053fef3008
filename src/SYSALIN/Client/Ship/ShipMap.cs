using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Ship
{
    /// <summary>
    /// The client's map of the player's ship: which central ship computer the ship's systems are
    /// composed around.
    /// </summary>
    public class ShipMap
    {
        public static ShipMap Instance { get; } = new ShipMap();

        /// <summary>
        /// The ship's central computer, set by its mediator.
        /// </summary>
        public CentralShipComputerModule Composite { get; set; }
    }
}
