namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// A session sector as the missions walk the active sectors: its name, by which the missions
    /// find the objects spawned in it.
    /// </summary>
    public class Sector
    {
        public readonly GameSessionSector GameSessionSector;

        public Sector(GameSessionSector gameSessionSector)
        {
            GameSessionSector = gameSessionSector;
        }

        public string SectorName => GameSessionSector?.SectorName;

        public static implicit operator Sector(GameSessionSector gameSessionSector)
        {
            return gameSessionSector == null ? null : new Sector(gameSessionSector);
        }
    }
}
