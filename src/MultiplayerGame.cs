using Photon.Pun;

/// <summary>
/// The multiplayer game this machine takes part in: it exists while in a room, and this machine is
/// its host when it is the master client, else a client.
/// </summary>
public class MultiplayerGame
{
    private static MultiplayerGame instance;

    public static bool Exists => PhotonNetwork.InRoom;

    public static MultiplayerGame INSTANCE => instance ?? (instance = new MultiplayerGame());

    public NetworkRole NetworkRole
    {
        get
        {
            if (!PhotonNetwork.InRoom)
                return NetworkRole.OFFLINE;
            return PhotonNetwork.IsMasterClient ? NetworkRole.HOST : NetworkRole.CLIENT;
        }
    }
}
