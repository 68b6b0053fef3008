/// <summary>
/// The client's multiplayer services, as the session loading reaches them.
/// </summary>
public static class ClientMultiplayer
{
    public static GameLoadSceneManager GameLoadSceneManager { get; } = new GameLoadSceneManager();
}
