using Photon.Pun;

/// <summary>
/// The application's network standing: this machine runs the room (local server) while it is the
/// master client or plays offline, is a client in another's room, and is offline otherwise.
/// </summary>
public static class ApplicationController
{
    public static eNetworkMode NetworkMode
    {
        get
        {
            if (PhotonNetwork.OfflineMode || PhotonNetwork.InRoom && PhotonNetwork.IsMasterClient)
                return eNetworkMode.LocalServer;
            return PhotonNetwork.InRoom ? eNetworkMode.Client : eNetworkMode.Offline;
        }
    }
}
