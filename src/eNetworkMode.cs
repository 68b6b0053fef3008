/// <summary>
/// How this machine takes part in the network game: alone, as the server (host) of a room it
/// runs, or as a client of another's room.
/// </summary>
public enum eNetworkMode
{
    Offline,
    LocalServer,
    Client
}
