using System;

namespace Gameplay.Power
{
    /// <summary>
    /// The power system's on/off state as its consumers follow it, and what the system belongs to.
    /// </summary>
    public partial class PowerSystem
    {
        /// <summary>
        /// Where a power system belongs: to a level (a station or dungeon) or to a ship.
        /// </summary>
        [Serializable]
        public class Membership
        {
            public bool IsLevel;
        }

        public Membership PowerSystemMember = new Membership();

        /// <summary>
        /// True while the system is switched on.
        /// </summary>
        public bool PowerState => IsOn.Get();

        /// <summary>
        /// The power the system gives now: what its providers generate while it is on, else 0.
        /// </summary>
        public int CurrentPower => IsPowered() ? PowerGenerated() : 0;

        /// <summary>
        /// Raised with the new state whenever the system is switched on or off.
        /// </summary>
        public event Action<bool> OnPowerChange
        {
            add => IsOn.ReactToChange(value);
            remove => IsOn.UnregisterReaction(value);
        }
    }
}
