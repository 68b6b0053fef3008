namespace Gameplay.Hub
{
    /// <summary>
    /// The quest slot of the hub's quest picker.
    /// </summary>
    public static class UI_EOS_QuestGaspSlot
    {
        /// <summary>
        /// Set once a preserved quest is chosen: picking a new quest is closed.
        /// </summary>
        public static bool IsPreStart;
    }
}
