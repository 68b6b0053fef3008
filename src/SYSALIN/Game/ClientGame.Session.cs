using System.Collections.Generic;
using SYSALIN.Game.Player;

namespace SYSALIN.Game
{
    /// <summary>
    /// The game's session as the scenario actions see it: the local player and the timeline of
    /// scenario events that happened.
    /// </summary>
    public partial class ClientGame
    {
        /// <summary>
        /// The session view: its player and its timeline.
        /// </summary>
        public partial class SessionView
        {
            public LocalPlayer Player => LocalPlayer.Instance;

            /// <summary>
            /// The scenario events in the order they happened.
            /// </summary>
            public readonly List<object> TimilineEvents = new List<object>();
        }

        public readonly SessionView GameSession = new SessionView();
    }
}
