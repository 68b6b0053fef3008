namespace ResourceAssets
{
    /// <summary>
    /// A quest reference reads as the referenced quest's context info, so the galaxy map can show
    /// and list it.
    /// </summary>
    public partial class QuestAssetRef : IResourceAssetContextInfo
    {
        public QuestAssetRef()
        {
        }

        public QuestAssetRef(GUIDUnion guid) : base(guid)
        {
        }

        /// <summary>
        /// The quest's tags; none while the quest is not found.
        /// </summary>
        public System.Collections.Generic.List<string> Tags => Asset != null ? Asset.Tags : new System.Collections.Generic.List<string>();

        /// <summary>
        /// The quest as the hub's quest lists hold it.
        /// </summary>
        public QuestAssetRef _reference => this;
    }
}
