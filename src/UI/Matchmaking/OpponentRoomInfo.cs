using Photon.Realtime;

/// <summary>
/// Who may join a listed room.
/// </summary>
public enum JoinType
{
    Open,
    FriendsOnly,
    ReservationOnly,
    ReservationRankRestricted,
}

/// <summary>
/// One room as the lobby lists it to other players: its id, fill, who may join, the ranks in it,
/// the system it plays in and where it is hosted.
/// </summary>
public class OpponentRoomInfo
{
    /// <summary>
    /// The host's build classes; "testing" is "false" outside test builds.
    /// </summary>
    public class HostClassInfo
    {
        public string testing = "false";
    }

    public string RoomUid;
    public uint Players;
    public uint MaxPlayers;
    public bool IsOpen;
    public JoinType JoinType;
    public int LowestRank;
    public int HighestRank;
    public bool LastPlayerLeftBecauseOfError;
    public int RoomPurpose;
    public HostClassInfo HostClasses = new HostClassInfo();
    public GUIDUnion SystemUid;
    public string ServerRegionCode;

    public OpponentRoomInfo()
    {
    }

    /// <summary>
    /// The room as Photon lists it in the given region: a hidden room is for friends only, and a
    /// room listed as in the hub has the hub's system (of kind 7, as the room list reads it).
    /// </summary>
    public OpponentRoomInfo(RoomInfo info, string regionCode)
    {
        RoomUid = info.Name;
        Players = (uint)System.Math.Max(0, info.PlayerCount);
        MaxPlayers = (uint)System.Math.Max(0, info.MaxPlayers);
        IsOpen = info.IsOpen;
        JoinType = info.IsVisible ? JoinType.Open : JoinType.FriendsOnly;
        SystemUid = new GUIDUnion(info.CustomProperties[RoomVariable.inHub] is true ? 7 : 0, 0);
        ServerRegionCode = regionCode;
    }
}
