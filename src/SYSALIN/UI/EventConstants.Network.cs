namespace SYSALIN.UI
{
    public static partial class EventConstants
    {
        /// <summary>
        /// Connecting to Photon failed (with the exception).
        /// </summary>
        public const string ONFAILEDTOCONNECTPUN = "OnFailedToConnectPun";

        /// <summary>
        /// The client reached the Photon master server.
        /// </summary>
        public const string ONCONNECTEDTOMASTER = "OnConnectedToMaster";

        /// <summary>
        /// The client is on a game server (true) or left it (false).
        /// </summary>
        public const string WEARECONNECTEDTOGAMESERVER = "WeAreConnectedToGameServer";
    }
}
