using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;

public partial class MatchMakingMenu
{
    /// <summary>
    /// Creates the host's room with the host panel's choices: the lobby name typed (else the server
    /// names it), hidden from the room list when private, the player limit chosen (else
    /// PhotonService.MaxPlayers), in the hub.
    /// </summary>
    public void CreateHostRoom()
    {
        int limit = int.TryParse(_playerLimitLabel?.text, out int chosen) ? chosen : PhotonService.MaxPlayers;
        string roomName = string.IsNullOrEmpty(_roomNameField?.value) ? null : _roomNameField.value;
        RoomOptions options = new RoomOptions
        {
            MaxPlayers = limit,
            IsVisible = HostPublicGame,
            IsOpen = true,
            CustomRoomProperties = new Hashtable
            {
                { RoomVariable.ServerName, roomName },
                { RoomVariable.IsPrivate, !HostPublicGame },
                { RoomVariable.PlayerLimit, limit },
                { RoomVariable.inHub, true }
            },
            CustomRoomPropertiesForLobby = new[] { RoomVariable.ServerName, RoomVariable.IsPrivate, RoomVariable.PlayerLimit, RoomVariable.inHub }
        };
        PhotonNetwork.CreateRoom(roomName, options);
    }
}
