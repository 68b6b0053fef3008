using Photon.Pun;

namespace SYSALIN.Network
{
    /// <summary>
    /// The connection as game code asks about it.
    /// </summary>
    public static class NetworkOperations
    {
        /// <summary>
        /// Connected and in an online room (not the offline mode of a single player).
        /// </summary>
        public static bool IsConnectedAndMultiPlayer => PhotonNetwork.IsConnected && PhotonNetwork.InRoom && !PhotonNetwork.OfflineMode;
    }
}
