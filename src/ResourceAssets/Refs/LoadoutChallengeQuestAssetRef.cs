using System;
using Gameplay.Quests;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to a loadout challenge quest, named by the challenge's own display name.
    /// </summary>
    [Serializable]
    public class LoadoutChallengeQuestAssetRef : QuestAssetRef
    {
        public LoadoutChallengeQuestAssetRef()
        {
        }

        public LoadoutChallengeQuestAssetRef(GUIDUnion guid) : base(guid)
        {
        }

        /// <summary>
        /// The challenge's name; empty while the quest is not found.
        /// </summary>
        public DefaultableLocalizedString DisplayName => (Asset as LoadoutChallengeQuestAsset)?.DisplayName ?? new DefaultableLocalizedString();
    }
}
