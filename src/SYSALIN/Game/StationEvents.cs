namespace SYSALIN.Game
{
    /// <summary>
    /// Names of the station's message hub events.
    /// </summary>
    public static class StationEvents
    {
        /// <summary>
        /// Published with true when the local player takes a terminal and false when they leave it.
        /// </summary>
        public const string SetTerminalOccupiedEvent = "StationEvents.SetTerminalOccupied";
    }
}
