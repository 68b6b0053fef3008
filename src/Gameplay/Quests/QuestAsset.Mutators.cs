using System.Collections.Generic;
using ResourceAssets;

namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// The mutators the quest lets the players pick.
        /// </summary>
        public QuestMutatorHolder MutatorHolder = new QuestMutatorHolder();

        /// <summary>
        /// Mutators the quest does not allow.
        /// </summary>
        public List<GUIDUnion> MutatorsBlacklist = new List<GUIDUnion>();

        /// <summary>
        /// The lowest cap on picked mutators, whatever the player's level.
        /// </summary>
        public int MinQuestLevel;

        public int MaxMutatorsCount;

        public bool CanModifyMutators = true;

        /// <summary>
        /// The mutators the quest offers: its whitelist.
        /// </summary>
        public IEnumerable<MutatorRef> Mutators => (IEnumerable<MutatorRef>)MutatorWhitelist ?? new List<MutatorRef>();
    }

    /// <summary>
    /// The mutators a quest unlocks for picking, by GUID.
    /// </summary>
    [System.Serializable]
    public class QuestMutatorHolder
    {
        public List<GUIDUnion> Guids = new List<GUIDUnion>();
    }
}
