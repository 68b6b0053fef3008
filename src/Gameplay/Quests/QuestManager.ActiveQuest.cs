namespace Gameplay.Quests
{
    public partial class QuestManager
    {
        /// <summary>
        /// The quest of the running game session; null outside one.
        /// </summary>
        private Quest _activeQuest => GameSession.Instance?.ActiveQuest;
    }
}
