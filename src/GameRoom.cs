using Photon.Realtime;

/// <summary>
/// The Photon room a game is played in.
/// </summary>
public class GameRoom
{
    public readonly Room Room;

    public GameRoom(Room room)
    {
        Room = room;
    }

    public string Name => Room?.Name;

    public int PlayerCount => Room?.PlayerCount ?? 0;
}
