namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// The quest's own id in the four-int form that quest parameters carry.
        /// </summary>
        public AssetGUID Guid => AssetGUID.From(assetGuid);
    }
}
