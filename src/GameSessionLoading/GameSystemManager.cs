/// <summary>
/// The game's systems as the session loading reaches them: the session the client plays.
/// </summary>
public class GameSystemManager
{
    public static GameSystemManager current { get; } = new GameSystemManager();

    /// <summary>
    /// The session the client plays; null outside a game.
    /// </summary>
    public GameSession gameSession => SYSALIN.Client.ClientState.GameSession;

    public static GameSession GetGameSession() => current.gameSession;
}
