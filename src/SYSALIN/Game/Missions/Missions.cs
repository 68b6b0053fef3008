using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// What the missions share while they run: the orbit last shown on the radar and the
    /// missions' saved values by name.
    /// </summary>
    public static class Missions
    {
        /// <summary>
        /// The orbit object the radar showed last; its sector is where the missions look.
        /// </summary>
        public static OrbitObject LastRadarOrbit { get; set; }

        /// <summary>
        /// The missions' saved values (counts and the like) by name, kept for the session.
        /// </summary>
        public static readonly Dictionary<string, string> Actions = new Dictionary<string, string>();

        /// <summary>
        /// The mission log's object, where mission notices are shown; null without one.
        /// </summary>
        public static UnityEngine.GameObject MissionLog { get; set; }
    }
}
