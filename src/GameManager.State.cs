using System.Collections.Generic;

/// <summary>
/// The running game's state as the game manager hands it out.
/// </summary>
public partial class GameManager
{
    /// <summary>
    /// A view of the running session: its sectors, taken when read; empty with no session.
    /// </summary>
    public static GameManagerState State => new GameManagerState(GameSession.Instance);
}

/// <summary>
/// The sectors of the running session.
/// </summary>
public class GameManagerState
{
    public readonly List<GameSessionSector> Sectors = new List<GameSessionSector>();

    public GameManagerState(GameSession session)
    {
        if (session?.AvailableSectors == null) return;
        foreach (var sector in session.AvailableSectors.Values)
        {
            if (sector != null) Sectors.Add(sector);
        }
    }

    /// <summary>
    /// The session's sectors, each holding its space objects.
    /// </summary>
    public List<GameSessionSector> GetSpaceObjects()
    {
        return Sectors;
    }
}
