namespace Gameplay.Quests
{
    public partial class QuestManager
    {
        /// <summary>
        /// Whether a quest has been started in this session; cleared when the platform connection resets.
        /// </summary>
        public bool _questStarted;
    }
}
