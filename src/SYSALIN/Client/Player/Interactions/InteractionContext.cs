namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// Read-only checks on the client's current interaction modes (ClientManager.InteractionMode).
    /// </summary>
    public static class InteractionContext
    {
        /// <summary>
        /// True when at least one of the given mode flags is active on this client.
        /// </summary>
        public static bool IsAnyModeActive(InteractionMode modes)
        {
            return (ClientManager.InteractionMode & modes) != 0;
        }
    }
}
