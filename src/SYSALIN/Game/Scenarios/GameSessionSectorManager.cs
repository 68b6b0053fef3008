using SYSALIN.Space;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The session's sectors as spawning sees them: the current sector, and putting objects into
    /// a sector.
    /// </summary>
    public class GameSessionSectorManager
    {
        /// <summary>
        /// Puts spawned objects into their sectors.
        /// </summary>
        public class SectorFinder
        {
            /// <summary>
            /// Adds the object to the sector, or to the current sector when none is given;
            /// moveFromOther first takes it out of the sector it was in before.
            /// </summary>
            public void AddToSector(OrbitObject orbitObject, GameSessionSector sector, bool moveFromOther)
            {
                sector ??= Instance.CurrentSector;
                if (orbitObject == null || sector == null || sector.spaceObjects.Contains(orbitObject))
                {
                    return;
                }
                if (moveFromOther && Instance.CurrentSector != null && Instance.CurrentSector != sector)
                {
                    Instance.CurrentSector.RemoveOrbitObject(orbitObject);
                }
                sector.AddOrbitObject(orbitObject);
            }
        }

        public static GameSessionSectorManager _instance;

        public static GameSessionSectorManager Instance => _instance ??= new GameSessionSectorManager();

        public readonly SectorFinder PopularSectorFinder = new SectorFinder();

        public GameSessionSector _currentSector;

        /// <summary>
        /// The sector the session plays in: the one set, else the client's sector.
        /// </summary>
        public GameSessionSector CurrentSector
        {
            get => _currentSector ?? GameSessionSector.ClientSector;
            set => _currentSector = value;
        }
    }
}
