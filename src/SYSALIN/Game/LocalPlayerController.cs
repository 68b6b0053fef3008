using System;
using Gameplay.SpacePlatforms;

namespace SYSALIN.Game
{
    /// <summary>
    /// Notices about the local player for listeners that do not hold the player: for now its
    /// changes of platform.
    /// </summary>
    public static class LocalPlayerController
    {
        /// <summary>
        /// Raised with the platform the local player moved onto, null for open space; handlers go
        /// on the current local player, and none are kept while there is no local player.
        /// </summary>
        public static event Action<SpacePlatform> LocalPlayerChangedPlatforms
        {
            add
            {
                if (Player.LocalPlayer.Instance != null)
                {
                    Player.LocalPlayer.Instance.OnSpacePlatformChanged += value;
                }
            }
            remove
            {
                if (Player.LocalPlayer.Instance != null)
                {
                    Player.LocalPlayer.Instance.OnSpacePlatformChanged -= value;
                }
            }
        }
    }
}
