namespace ResourceAssets
{
    public partial class QuestAssetRef
    {
        /// <summary>
        /// The quest a progress id names (the quest id in its text form); null for an empty id.
        /// </summary>
        public static QuestAssetRef GetByProgressID(string progressId)
        {
            if (string.IsNullOrEmpty(progressId))
            {
                return null;
            }
            return GUIDUnion.Parse(progressId).GetAsQuestRef();
        }
    }
}
