using System.Collections.Generic;

namespace Gameplay.Quests
{
    public partial class QuestAsset
    {
        /// <summary>
        /// The tags the quest's generation looks for: an asset picked for it must carry all of them.
        /// </summary>
        public List<string> Tags = new List<string>();
    }
}
