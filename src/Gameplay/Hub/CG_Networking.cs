using System;
using ResourceAssets;

namespace Gameplay.Hub
{
    /// <summary>
    /// The hub's network state: the preserved quest the crew may go back to, and the player count
    /// news.
    /// </summary>
    public static class CG_Networking
    {
        /// <summary>
        /// A quest kept from an earlier session.
        /// </summary>
        public class PreservedQuestEntry
        {
            public QuestAssetRef Quest_Reference;
        }

        public static event Action OnPlayerCountUpdated;

        /// <summary>
        /// The quest the crew may resume; null when there is none.
        /// </summary>
        public static PreservedQuestEntry PreservedQuest;

        public static void DestroyPreservedQuest()
        {
            PreservedQuest = null;
        }

        /// <summary>
        /// Tells the listeners that the number of players changed.
        /// </summary>
        public static void PlayerCountUpdated()
        {
            OnPlayerCountUpdated?.Invoke();
        }
    }
}
