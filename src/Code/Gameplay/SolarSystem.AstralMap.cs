using System.Collections.Generic;
using Gameplay.Quests;

namespace Code.Gameplay
{
    /// <summary>
    /// The system's part of the run's route, as the astral map lays it out: the route and where
    /// the system's own sectors lie in it.
    /// </summary>
    public partial class SolarSystem
    {
        public QuestProgression progression => QuestProgression.Route;

        /// <summary>
        /// Index in the route of the system's first sector; 0 when none lies in it.
        /// </summary>
        public int _sectorIndex
        {
            get
            {
                int index = progression.Sectors.FindIndex(IsInSystem);
                return index < 0 ? 0 : index;
            }
        }

        /// <summary>
        /// Number of the route's sectors in this system.
        /// </summary>
        public int _sectorCount => progression.Sectors.FindAll(IsInSystem).Count;

        private bool IsInSystem(GameSessionSector sector)
        {
            return sector != null && sector.Definition != null && sector.Definition.ParentSolarSystem == this;
        }
    }
}
