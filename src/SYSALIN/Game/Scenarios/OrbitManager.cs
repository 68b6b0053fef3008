using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Space.Worlds
{
    /// <summary>
    /// The sectors of the world by their type, the first registered being the prime one.
    /// </summary>
    public partial class OrbitManager
    {
        public static OrbitManager _instance;

        public static OrbitManager Instance => _instance ??= new OrbitManager();

        public readonly Dictionary<string, GameSessionSector> Sectors = new Dictionary<string, GameSessionSector>();
        public readonly List<string> order = new List<string>();

        public void RegisterSector(string sectorType, GameSessionSector sector)
        {
            if (!Sectors.ContainsKey(sectorType))
            {
                order.Add(sectorType);
            }
            Sectors[sectorType] = sector;
        }

        /// <summary>
        /// The first sector registered; null while there is none.
        /// </summary>
        public GameSessionSector GetPrimeSector()
        {
            return order.Count > 0 ? Sectors[order[0]] : null;
        }

        /// <summary>
        /// Any one of the sectors; null while there is none.
        /// </summary>
        public GameSessionSector GetRandomSector()
        {
            return order.Count > 0 ? Sectors[order[UnityEngine.Random.Range(0, order.Count)]] : null;
        }
    }
}
