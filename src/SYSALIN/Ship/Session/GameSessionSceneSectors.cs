using System.Collections.Generic;

namespace SYSALIN.Ship
{
    /// <summary>
    /// The sectors of the loaded session.
    /// </summary>
    public class GameSessionSceneSectors
    {
        public readonly List<GameSessionSector> sectors = new List<GameSessionSector>();
    }
}
