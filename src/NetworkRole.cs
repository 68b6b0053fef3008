/// <summary>
/// This machine's part in a multiplayer game.
/// </summary>
public enum NetworkRole
{
    OFFLINE,
    HOST,
    CLIENT
}
