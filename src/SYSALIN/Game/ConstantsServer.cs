namespace SYSALIN.Game
{
    /// <summary>
    /// Fixed values of the game server.
    /// </summary>
    public static class ConstantsServer
    {
        /// <summary>
        /// How often, in seconds, the server updates where each player is.
        /// </summary>
        public const float UpdatePlayerLocationIntervalSeconds = 1f;
    }
}
