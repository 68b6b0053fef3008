using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The sectors in play: the session's current sector and every sector the world knows.
    /// </summary>
    public static partial class SectorManager
    {
        public static IEnumerable<GameSessionSector> ActiveSectors
        {
            get
            {
                var sectors = new List<GameSessionSector>();
                var current = GameSessionSectorManager.Instance.CurrentSector;
                if (current != null)
                {
                    sectors.Add(current);
                }
                sectors.AddRange(SYSALIN.Space.Worlds.OrbitManager.Instance.Sectors.Values.Where(s => s != null && !sectors.Contains(s)));
                return sectors;
            }
        }
    }
}
