/// <summary>
/// How the client is connected to the game's network.
/// </summary>
public enum NetworkState
{
    Offline,
    Online,
    InRoom
}
