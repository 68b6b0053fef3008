using System.Collections.Generic;
using ResourceAssets;

namespace Gameplay.Quests
{
    /// <summary>
    /// Input for generating one objective of a section (see QuestObjectiveGenerationResults).
    /// </summary>
    public struct QuestObjectiveGenerationParameters
    {
        public QuestAsset QuestAsset;

        public ObjectiveDataRef Definition;

        /// <summary>
        /// The sector the objective is played in; when none is given, one of the quest's sector
        /// assets not used yet is drawn.
        /// </summary>
        public Code.Gameplay.Sector Sector;

        public System.Random Random;

        public int SectorId;

        public int EnemyLevel;

        public List<Code.Gameplay.Sector> UsedSectors;
    }
}
