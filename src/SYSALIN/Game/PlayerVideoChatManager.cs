namespace SYSALIN.Game
{
    /// <summary>
    /// The players' video chat session; there is no video service here, so a request to dissolve
    /// the session is only recorded.
    /// </summary>
    public static class PlayerVideoChatManager
    {
        public static bool SessionDissolveRequested;

        public static void RequestSessionDissolve()
        {
            SessionDissolveRequested = true;
        }
    }
}
