using UnityEngine;

/// <summary>
/// MatchmakingRoom as the room browser list reads it: ranks, system, where it is hosted and how
/// well it is reached, and what the player can do with it.
/// </summary>
public partial class MatchmakingRoom
{
    /// <summary>
    /// What the player can do with a listed room; the list orders rooms in this order.
    /// </summary>
    public enum EActionType
    {
        Join,
        Spectate,
        Locked,
        NoRank,
    }

    public int HighestRank;
    public int LowestRank;
    public GUIDUnion SystemUid;
    public string RegionName;
    public string ServerRegion;
    public string ClusterRegion;
    public float ClusterPingTime;
    public float PeakPing;
    /// <summary>
    /// The icon of the region the room is hosted in.
    /// </summary>
    public Sprite RegionIcon;
    public EActionType Action;

    public MatchmakingRoom()
    {
    }

    /// <summary>
    /// A room known only by its id (such as to look it up in a list).
    /// </summary>
    public MatchmakingRoom(string roomId)
    {
        RoomId = roomId;
    }

    /// <summary>
    /// The player can only watch this room.
    /// </summary>
    public bool IsSpectate => Action == EActionType.Spectate;

    /// <summary>
    /// Every place of the room is taken.
    /// </summary>
    public bool IsFull => MaxPlayers > 0 && CurrentPlayers >= MaxPlayers;

    /// <summary>
    /// Two entries are the same room when their ids match (IsSameAs).
    /// </summary>
    public override bool Equals(object obj) => obj is MatchmakingRoom room && (ReferenceEquals(this, room) || RoomId != null && IsSameAs(room));

    public override int GetHashCode() => RoomId?.GetHashCode() ?? 0;
}
