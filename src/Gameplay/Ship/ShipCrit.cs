using SYSALIN.Space;

namespace Gameplay.Ship
{
    /// <summary>
    /// The critical state of a player ship: flatlined once it is destroyed, breached while its
    /// hull has open breaches, else stable.
    /// </summary>
    public class ShipCrit
    {
        public enum ShipState
        {
            Stable,
            Breached,
            Flatlined,
        }

        private readonly PlayerControlledShip _ship;

        public ShipCrit(PlayerControlledShip ship)
        {
            _ship = ship;
        }

        public bool isShipFlatlined => _ship == null || _ship.IsDead;

        public bool IsShipBreached()
        {
            return _ship != null && _ship.NbrAppliedBreachTiles > 0;
        }

        public ShipState State => isShipFlatlined ? ShipState.Flatlined : IsShipBreached() ? ShipState.Breached : ShipState.Stable;
    }

    /// <summary>
    /// The hull integrity of a player ship: whether its hull is bent out of shape.
    /// </summary>
    public class ShipIntegrity
    {
        public bool isCurved;
    }
}
