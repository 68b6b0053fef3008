using System.Collections.Generic;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The loaded quests and what the players' perks unlock.
    /// </summary>
    public class QuestLoaderService
    {
        /// <summary>
        /// Items unlocked by perks, as the loaded quest data sets them.
        /// </summary>
        public readonly List<GUIDUnion> PerkUnlocks = new List<GUIDUnion>();

        /// <summary>
        /// The kind of quest loaded now, or null.
        /// </summary>
        public QuestCategory currentQuestCategory;

        /// <summary>
        /// The items a player's perks unlock: a new list of the loaded perk unlocks.
        /// </summary>
        public List<GUIDUnion> GetUnlocksFromPerks<TUnlockData>(TUnlockData unlockData)
        {
            return unlockData == null ? new List<GUIDUnion>() : new List<GUIDUnion>(PerkUnlocks);
        }
    }
}
