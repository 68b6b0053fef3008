using Photon.Pun;

namespace UI.Popup
{
    /// <summary>
    /// Switches the game's connection between the Photon servers and offline play on this machine.
    /// </summary>
    public class ConnectManager
    {
        public static ConnectManager Instance { get; } = new ConnectManager();

        /// <summary>
        /// Leaves the servers and plays offline: a room on this machine from then on.
        /// </summary>
        public void OfflineMode()
        {
            if (PhotonNetwork.IsConnected && !PhotonNetwork.OfflineMode)
            {
                PhotonNetwork.Disconnect();
            }

            PhotonService.OfflineMode = true;
            PhotonNetwork.OfflineMode = true;
            PhotonNetwork.CreateRoom(null);
        }
    }
}
