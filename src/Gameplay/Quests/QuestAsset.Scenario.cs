namespace Gameplay.Quests
{
    /// <summary>
    /// The quest asset as the scenario asset tools read it: its mission and its leading classifier.
    /// </summary>
    public partial class QuestAsset
    {
        /// <summary>
        /// The mission the quest starts with (its initialization mission); null without one.
        /// </summary>
        public MissionData Mission => InitializationMission?.LoadAssetBlocking() as MissionData;

        /// <summary>
        /// The quest's leading classifier: the first of its classifier assets; null without any.
        /// </summary>
        public ClassifierData Classifier => ClassifierAssets != null && ClassifierAssets.Count > 0 ? ClassifierAssets[0] : null;
    }
}
