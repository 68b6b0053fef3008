using System.Linq;
using SYSALIN.Game.Scenarios;

namespace Gameplay.Quests
{
    /// <summary>
    /// GameSessionSection as the astral map reads it: its place in the run's progression, the
    /// sector it is named after and its main objective.
    /// </summary>
    public partial class GameSessionSection
    {
        /// <summary>
        /// Set when the section asks for a path to be targeted on the map.
        /// </summary>
        public bool _targeted;

        /// <summary>
        /// Set when the section's route is specific to it.
        /// </summary>
        public bool _sectionSpecific;

        public QuestProgression progression => QuestProgression.Route;

        /// <summary>
        /// The name of the section's first sector; the map matches its sectors on it.
        /// </summary>
        public string context => sectors.Count > 0 && sectors[0] != null ? sectors[0].name : string.Empty;

        public Objective objective => Objectives.FirstOrDefault();

        public int currentProgressionIndex => progression.Sections.IndexOf(this);
    }
}
