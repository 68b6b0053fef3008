/// <summary>
/// Whether a listed room's players are in the hub or already out in a game.
/// </summary>
public enum RoomStatus
{
    IN_HUB,
    IN_GAME,
}

public partial class MatchmakingRoom
{
    /// <summary>
    /// The room as the server describes it: its server (room) name, its region's short code and
    /// its status, read from the room's own fields.
    /// </summary>
    public RoomData Roomdata => new RoomData(this);

    /// <summary>
    /// A view of a room's server-side description.
    /// </summary>
    public class RoomData
    {
        private readonly MatchmakingRoom _room;

        public RoomData(MatchmakingRoom room)
        {
            _room = room;
        }

        public string Server_Name => _room.RoomId;

        public string Server_Region_ShortCode => _room.ServerRegion ?? string.Empty;

        public RoomStatus RoomStatus => _room.InHub ? RoomStatus.IN_HUB : RoomStatus.IN_GAME;
    }
}
