namespace SYSALIN.UI
{
    /// <summary>
    /// Names of the global UI events (raised and heard through the global event bus).
    /// </summary>
    public static partial class EventConstants
    {
        /// <summary>
        /// The ship UI's cursor was switched on (true) or off (false).
        /// </summary>
        public const string SHIP_UI_ENABLE_CURSOR = "ShipUIEnableCursor";
    }
}
