using System.Threading.Tasks;
using Photon.Pun;

/// <summary>
/// The account's hold on its room: the room name it shows.
/// </summary>
public static class Account
{
    /// <summary>
    /// Shows the name as the room's server name; false outside a room or when not the host.
    /// </summary>
    public static Task<bool> SetPhotonRoomName(string name)
    {
        if (!PhotonNetwork.InRoom || !PhotonNetwork.IsMasterClient)
            return Task.FromResult(false);

        return Task.FromResult(RoomConnection.Instance.TrySetRoomProperty(RoomVariable.ServerName, name));
    }
}
