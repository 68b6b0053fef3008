using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Passes a player's profile commands on: RefreshProfile raises OnRefreshProfile with what
    /// is to be reloaded and for which ship.
    /// </summary>
    public class CommandManager
    {
        [Flags]
        public enum RefreshProfileFlags
        {
            NONE = 0,
            TRIGGER_RELOAD_HSV = 1 << 0,
        }

        public RefreshProfileFlags LastRefreshFlags { get; private set; }

        public GUIDUnion LastRefreshedShip { get; private set; }

        public event Action<RefreshProfileFlags, GUIDUnion> OnRefreshProfile;

        public void RefreshProfile(RefreshProfileFlags flags, GUIDUnion ship)
        {
            LastRefreshFlags = flags;
            LastRefreshedShip = ship;
            OnRefreshProfile?.Invoke(flags, ship);
        }
    }
}
