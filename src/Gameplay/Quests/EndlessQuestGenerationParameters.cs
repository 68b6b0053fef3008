namespace Gameplay.Quests
{
    /// <summary>
    /// Settings an endless quest is generated from; EndlessQuestConfiguration.GenerateBaseParameters makes them.
    /// </summary>
    public struct EndlessQuestGenerationParameters
    {
        public QuestAsset QuestAsset;

        public EndlessQuestConfiguration Configuration;

        /// <summary>
        /// The seed of every draw the quest makes, so the same seed gives the same sections.
        /// </summary>
        public int Seed;

        /// <summary>
        /// The enemy level of the first section, before the configuration's jitter.
        /// </summary>
        public int EnemyLevel;
    }
}
