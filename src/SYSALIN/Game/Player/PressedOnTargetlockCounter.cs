using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Remembers which hostile ship's captain was provoked by a target lock, and when.
    /// </summary>
    public class PressedOnTargetlockCounter
    {
        public static PressedOnTargetlockCounter _instance;

        public static PressedOnTargetlockCounter I => _instance ??= new PressedOnTargetlockCounter();

        public KeyValuePair<PlayerShip, float> ProvokedPlatformCaptain;
    }
}
