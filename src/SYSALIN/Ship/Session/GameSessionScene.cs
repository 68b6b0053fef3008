namespace SYSALIN.Ship
{
    /// <summary>
    /// The loaded game session as this client holds it: its main context and its sectors.
    /// </summary>
    public class GameSessionScene
    {
        public readonly GameSessionContext mainContext = new GameSessionContext();

        public readonly GameSessionSceneSectors sectorManager = new GameSessionSceneSectors();
    }
}
