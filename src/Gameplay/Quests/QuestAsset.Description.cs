namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// The localization key of the quest's description.
        /// </summary>
        public string description;
    }
}
