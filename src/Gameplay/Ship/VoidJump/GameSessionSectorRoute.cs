/// <summary>
/// The route of a session: its sectors and the index of the one the ship jumps to next.
/// </summary>
public class GameSessionSectorRoute
{
    public GameSessionSectorCollection SectorCollection = new GameSessionSectorCollection();
    public int DestinationSectorIndex;
}
