using System;

namespace SYSALIN.Ship
{
    /// <summary>
    /// Ship-wide state as the client holding network authority over the ship announces it, for
    /// listeners anywhere on the ship (ambience, lights).
    /// </summary>
    public static partial class ShipNetworkAuthorityController
    {
        /// <summary>
        /// Raised with the ship's new power state (true when powered).
        /// </summary>
        public static event Action<bool> OnPowerStateChange;

        public static bool IsPowered { get; private set; } = true;

        /// <summary>
        /// Records the ship's power state and tells the listeners.
        /// </summary>
        public static void SetPowerState(bool isOn)
        {
            IsPowered = isOn;
            OnPowerStateChange?.Invoke(isOn);
        }
    }
}
