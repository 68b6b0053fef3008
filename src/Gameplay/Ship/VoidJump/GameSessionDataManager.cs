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

        /// <summary>
        /// Where the session stands in the grid of sectors.
        /// </summary>
        public UnityEngine.Vector3Int CurrentSessionCoordinates;
    }

    public static SessionData ActiveSession { get; set; } = new SessionData();
}
