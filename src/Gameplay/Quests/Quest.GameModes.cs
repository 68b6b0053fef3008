using System.Collections.Generic;

namespace Gameplay.Quests
{
    public partial class Quest
    {
        /// <summary>
        /// The GUIDs (as text) of the game modes the quest plays.
        /// </summary>
        public List<string> GameModes = new List<string>();
    }
}
