using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Where code outside the player finds the local player's object: the player registers itself
    /// with Set when it spawns and clears it when it goes; Get hands back what was set (null when
    /// there is no local player).
    /// </summary>
    public static class LocalPlayerIndex
    {
        private static Component _current;

        public static void Set(Component localPlayer)
        {
            _current = localPlayer;
        }

        public static void Clear(Component localPlayer)
        {
            if (_current == localPlayer)
            {
                _current = null;
            }
        }

        public static Component Get()
        {
            return _current;
        }
    }
}
