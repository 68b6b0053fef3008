using System;
using System.Threading.Tasks;

/// <summary>
/// The room the player's adventure takes place in, as it was entered.
/// </summary>
public class AdventureRoomManager
{
    private static AdventureRoomManager _instance;

    public static AdventureRoomManager Instance => _instance ??= new AdventureRoomManager();

    public RoomEntered CurrentRoom { get; private set; }

    public event Action<RoomEntered, bool> OnRoomEntered;

    public Task NewRoomEnteredAsync(RoomEntered room, bool rejoined)
    {
        CurrentRoom = room;
        OnRoomEntered?.Invoke(room, rejoined);
        return Task.CompletedTask;
    }
}

/// <summary>
/// A room entered: its region, server (room name) and the random seed its clients share.
/// </summary>
public class RoomEntered
{
    public string Region;
    public string Server;
    public int RandomSeed;
}
