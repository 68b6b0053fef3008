using Steamworks;

/// <summary>
/// The platform abstraction layer's entry: the platform services the game talks to.
/// </summary>
public static class PALCore
{
    public static readonly PALSteamService SteamService = new PALSteamService();

    /// <summary>
    /// The Steam client as the game sees it: valid while Steam runs on this machine, connected
    /// once the Steam API has started.
    /// </summary>
    public class PALSteamService
    {
        public bool Valid => SteamAPI.IsSteamRunning();

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Starts the Steam API again; connected if it starts.
        /// </summary>
        public void ReConnect()
        {
            IsConnected = SteamAPI.Init();
        }
    }
}
