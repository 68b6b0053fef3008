using Gameplay.Ship;

namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        private ShipCrit _crit;

        /// <summary>
        /// The ship's critical state.
        /// </summary>
        public ShipCrit Crit => _crit ??= new ShipCrit(this);

        /// <summary>
        /// The ship's hull integrity.
        /// </summary>
        public readonly ShipIntegrity Integrity = new ShipIntegrity();
    }
}
