namespace SYSALIN.Space
{
    /// <summary>
    /// The ship's status values as it publishes them (shipstatusPub) and as it last received them
    /// (shipstatusSub).
    /// </summary>
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// One set of ship status values.
        /// </summary>
        public class ShipStatusChannel
        {
            /// <summary>
            /// How irradiated the ship is.
            /// </summary>
            public readonly ShipStatusValue Irradiation = new ShipStatusValue();
        }

        /// <summary>
        /// One ship status value; keeps what is set and hands it back.
        /// </summary>
        public class ShipStatusValue
        {
            public double Value { get; set; }
        }

        /// <summary>
        /// The status values the ship publishes.
        /// </summary>
        public readonly ShipStatusChannel shipstatusPub = new ShipStatusChannel();

        /// <summary>
        /// The status values the ship received.
        /// </summary>
        public readonly ShipStatusChannel shipstatusSub = new ShipStatusChannel();
    }
}
