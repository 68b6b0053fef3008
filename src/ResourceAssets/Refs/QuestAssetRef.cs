using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to QuestAsset asset by its id.
    /// </summary>
    [Serializable]
    public partial class QuestAssetRef : ResourceAssetRef<QuestAssetContainer, Gameplay.Quests.QuestAsset, QuestAssetDef>
    {
    }
}
