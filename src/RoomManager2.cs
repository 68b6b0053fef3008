using Photon.Pun;

/// <summary>
/// The client's room connection as the platform features (rich presence) read it.
/// </summary>
public class RoomManager2
{
    public static RoomManager2 _instance;
    public static RoomManager2 Instance => _instance ??= new RoomManager2();

    /// <summary>
    /// The current room connection.
    /// </summary>
    public RoomReference Ref { get; } = new RoomReference();

    /// <summary>
    /// The connection to the room, read from Photon.
    /// </summary>
    public class RoomReference
    {
        public NetworkState networkState
        {
            get
            {
                if (PhotonNetwork.OfflineMode || !PhotonNetwork.IsConnected)
                    return NetworkState.Offline;
                return PhotonNetwork.InRoom ? NetworkState.InRoom : NetworkState.Online;
            }
        }
    }
}
