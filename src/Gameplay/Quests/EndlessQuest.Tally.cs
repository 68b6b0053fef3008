using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Quests
{
    public partial class EndlessQuest
    {
        /// <summary>
        /// The image the tally screen shows behind an endless run.
        /// </summary>
        public Sprite BackgroundImage;

        /// <summary>
        /// The traits the run added on top of the quest's own.
        /// </summary>
        public List<GUIDUnion> ExtraTraits = new List<GUIDUnion>();

        /// <summary>
        /// How hard the run got (the number of sections cleared).
        /// </summary>
        public int Difficulty;
    }
}
