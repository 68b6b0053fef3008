using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The player's values for this session, by name.
        /// </summary>
        public readonly Dictionary<string, string> SessionData = new Dictionary<string, string>();
    }
}
