namespace SYSALIN.Network
{
    /// <summary>
    /// Names of the events a player's event handler carries.
    /// </summary>
    public static class NetworkEventsAndConstants
    {
        /// <summary>
        /// Raised on the local player with true when they are warned as a deserter, false when
        /// the warning ends.
        /// </summary>
        public const string EVENT_LOCAL_PLAYER_WARNED_AS_DESERTER = "OnLocalPlayerWarnedAsDeserter";
    }
}
