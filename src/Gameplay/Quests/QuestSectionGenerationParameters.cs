using System.Collections.Generic;
using ResourceAssets;

namespace Gameplay.Quests
{
    /// <summary>
    /// Input for generating one section of an endless quest (see QuestSectionGenerationResults).
    /// </summary>
    public struct QuestSectionGenerationParameters
    {
        public QuestAsset QuestAsset;

        public EndlessQuestConfiguration Configuration;

        /// <summary>
        /// The quest's shared Random; every draw of the section comes from it.
        /// </summary>
        public System.Random Random;

        public int SectionIndex;

        /// <summary>
        /// The id the section's next sector gets; it goes up with each sector made.
        /// </summary>
        public int NextSectorId;

        public int EnemyLevel;

        public int SideObjectiveCount;

        public Code.Gameplay.SolarSystem SolarSystem;

        /// <summary>
        /// A boss section holds BossObjective in its boss sector instead of a main objective.
        /// </summary>
        public bool IsBossSection;

        public BossObjectiveConfig BossObjective;

        /// <summary>
        /// Whether the section gets an interdiction sector with the configuration's interdiction
        /// objective.
        /// </summary>
        public bool IncludeInterdiction;

        public List<ObjectiveDataRef> UsedMainObjectiveDefinitions;

        public List<Code.Gameplay.Sector> UsedSectors;
    }
}
