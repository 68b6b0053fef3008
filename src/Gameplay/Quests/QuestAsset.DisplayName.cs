namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// The quest's asset name, as logs show it.
        /// </summary>
        public string DisplayNameInternal => name;
    }
}
