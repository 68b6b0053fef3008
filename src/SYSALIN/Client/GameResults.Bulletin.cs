using Code.Gameplay;
using SYSALIN.Game.Scenarios;

namespace SYSALIN.Client
{
    public partial class GameResults
    {
        /// <summary>
        /// The objective the game was played for; the bulletin news pick their headlines by it.
        /// </summary>
        public ObjectiveData objectiveData;

        /// <summary>
        /// The solar system of the sector the game ended in; null when the sector has no definition.
        /// </summary>
        public SolarSystem solarSystemData => Room != null && Room.Definition != null ? Room.Definition.ParentSolarSystem : null;
    }
}
