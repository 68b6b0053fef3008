/// <summary>
/// Holds the data of the session being played, which the ship systems read their route from.
/// </summary>
public static class GameSessionDataManager
{
    /// <summary>
    /// The data of one session: its route.
    /// </summary>
    public class SessionData
    {
        public GameSessionSectorRoute Route = new GameSessionSectorRoute();
    }

    public static SessionData ActiveSession { get; set; } = new SessionData();
}
