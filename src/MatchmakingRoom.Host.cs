using ExitGames.Client.Photon;
using Photon.Realtime;
using SYSALIN.Ship;

/// <summary>
/// MatchmakingRoom as the nickname lookups read it: the room's listed options and its host.
/// </summary>
public partial class MatchmakingRoom
{
    /// <summary>
    /// The options this room is listed with: its player limit, and the host's
    /// nickname and blocked flag as custom room properties.
    /// </summary>
    public RoomOptions RoomOptions => new RoomOptions
    {
        MaxPlayers = MaxPlayers,
        CustomRoomProperties = new Hashtable
        {
            [GameConstants.CustomRoomPropertyKeys.IsHostBlocked] = HostBlocked,
            [GameConstants.CustomRoomPropertyKeys.HostNickname] = HostName,
        },
    };

    /// <summary>
    /// The host of this room: its PlayFab id and name.
    /// </summary>
    public MatchmakingUser HostUser => new MatchmakingUser(HostPlayFabID, HostName);
}
