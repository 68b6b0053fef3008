namespace UI.ObjectMarker
{
    /// <summary>
    /// Names of the intercom block list's events on the global event bus.
    /// </summary>
    public static class IntercomChannelBlocklistDataConst
    {
        /// <summary>
        /// Raised with a player's PlayFab id and whether the local player now blocks them.
        /// </summary>
        public const string Name = "IntercomChannelBlocklistData.PlayerBlocked";
    }
}
