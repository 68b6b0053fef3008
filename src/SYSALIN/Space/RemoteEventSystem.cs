using System;
using SYSALIN.Game.Missions;

namespace SYSALIN.Space
{
    /// <summary>
    /// Events the crew hears from the ship's networked systems.
    /// </summary>
    public static class RemoteEventSystem
    {
        /// <summary>
        /// The course plotted: the jump's destination sector was set.
        /// </summary>
        public static event Action<GameSessionSector> RaceplotEvents
        {
            add => GameEventDispatcher.AddListener(GlobalEvents.Player_Ship_Destination_Sector_Set, value);
            remove => GameEventDispatcher.RemoveListener(GlobalEvents.Player_Ship_Destination_Sector_Set, value);
        }
    }
}
