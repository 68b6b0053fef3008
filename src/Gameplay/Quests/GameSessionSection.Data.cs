using System.Collections.Generic;

namespace Gameplay.Quests
{
    /// <summary>
    /// GameSessionSection as the endless quest streams it: its data, its sectors, its missions by
    /// sector and the last sector opened in it.
    /// </summary>
    public partial class GameSessionSection
    {
        public GameSessionSectionData SectionData = new GameSessionSectionData();

        /// <summary>
        /// The same as SectionData.
        /// </summary>
        public GameSessionSectionData data => SectionData;

        /// <summary>
        /// The same as SectionData.
        /// </summary>
        public GameSessionSectionData SectorData => SectionData;

        public Dictionary<GameSessionSector, SectorMissions> MissionsBySector => SectionData.MissionsBySector;

        /// <summary>
        /// The index of the last sector opened in the section; -1 before any.
        /// </summary>
        public int LastSectorToBeOpened = -1;

        /// <summary>
        /// The section's sectors, in index order.
        /// </summary>
        public List<GameSessionSector> sectors = new List<GameSessionSector>();
    }
}
