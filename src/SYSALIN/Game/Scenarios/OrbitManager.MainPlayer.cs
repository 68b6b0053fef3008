namespace SYSALIN.Space.Worlds
{
    public partial class OrbitManager
    {
        /// <summary>
        /// The main player's ship as its part slots.
        /// </summary>
        public readonly PlayerShipSlots MainPlayer = new PlayerShipSlots();
    }
}
