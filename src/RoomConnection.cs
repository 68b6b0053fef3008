using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;

/// <summary>
/// This client's connection to its Photon room, and the room properties it has set there.
/// </summary>
public class RoomConnection
{
    public enum ConnectionStatus
    {
        Disconnected,
        Connecting,
        Connected
    }

    private static RoomConnection _instance;

    public static RoomConnection Instance => _instance ??= new RoomConnection();

    public ConnectionStatus Status =>
        PhotonNetwork.InRoom ? ConnectionStatus.Connected
        : PhotonNetwork.IsConnected ? ConnectionStatus.Connecting
        : ConnectionStatus.Disconnected;

    /// <summary>
    /// The room properties this client set, by key.
    /// </summary>
    public readonly Dictionary<string, object> RoomProperties = new Dictionary<string, object>();

    /// <summary>
    /// Sets the room property when in a room and keeps it; false outside a room.
    /// </summary>
    public bool TrySetRoomProperty(string key, object value)
    {
        if (!PhotonNetwork.InRoom || PhotonNetwork.CurrentRoom == null)
            return false;

        RoomProperties[key] = value;
        PhotonNetwork.CurrentRoom.SetCustomProperties(new Hashtable { { key, value } });
        return true;
    }
}
