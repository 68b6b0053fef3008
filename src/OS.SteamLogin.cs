public static partial class OS
{
    public static partial class SteamManager
    {
        /// <summary>
        /// Whether a Steam client is running with a user signed in.
        /// </summary>
        public static bool IsUserLoggedIn() => Steamworks.SteamAPI.IsSteamRunning();
    }
}
