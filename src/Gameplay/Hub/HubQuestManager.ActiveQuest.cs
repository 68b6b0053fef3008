namespace Gameplay.Hub
{
    public partial class HubQuestManager
    {
        /// <summary>
        /// The quest in progress with its objectives; null while none is active.
        /// </summary>
        public HubActiveQuest CurrentActiveQuest { get; set; }

        /// <summary>
        /// The progress id of the quest in progress; null or empty while none is active.
        /// </summary>
        public string CurrentActiveProgressId { get; set; }
    }
}
