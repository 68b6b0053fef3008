using System.Collections.Generic;
using SYSALIN.Game.Scenarios;

namespace Gameplay.Quests
{
    public partial class GameSessionSection
    {
        /// <summary>
        /// The objectives of this section, main objective first.
        /// </summary>
        public List<Objective> Objectives = new List<Objective>();

        /// <summary>
        /// True once the section's objectives are done.
        /// </summary>
        public bool Complete;

        /// <summary>
        /// True once the players have left the section.
        /// </summary>
        public bool Exited;
    }
}
