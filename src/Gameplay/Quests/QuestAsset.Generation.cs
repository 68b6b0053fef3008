using System.Collections.Generic;

namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// The tags the quest's generation looks for: an asset picked for it must carry all of them.
        /// </summary>
        public List<string> Tags = new List<string>();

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
