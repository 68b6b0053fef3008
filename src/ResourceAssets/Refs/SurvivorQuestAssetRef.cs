using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to a survivor quest.
    /// </summary>
    [Serializable]
    public class SurvivorQuestAssetRef : QuestAssetRef
    {
        public SurvivorQuestAssetRef()
        {
        }

        public SurvivorQuestAssetRef(GUIDUnion guid) : base(guid)
        {
        }
    }
}
