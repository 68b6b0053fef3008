/// <summary>
/// What the matchmaking found last: the names of the public rooms.
/// </summary>
public static class LobbyManager
{
    public static string[] LastFoundPublicRoomNames = new string[0];
}
