using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// Settings the game receives while running rather than ships with.
    /// </summary>
    public static class DynamicGameSettings
    {
        /// <summary>
        /// Server regions the region choice leaves out, by their shown name ("EU", "US (Ping)").
        /// </summary>
        public static readonly List<string> BLOCKED_SERVER_REGIONS = new List<string>();
    }
}
