using System;

namespace SYSALIN.Client.Ship.Interactions
{
    public partial class SwitchClicker
    {
        /// <summary>
        /// Raised once the switch's value has been settled (committed).
        /// </summary>
        public event Action ValueCommited;

        /// <summary>
        /// How far the switch has moved between its two positions, 0 to 1.
        /// </summary>
        public float transition;

        /// <summary>
        /// Settles the switch's value and tells the ValueCommited listeners.
        /// </summary>
        public void ValueCommit()
        {
            ValueCommited?.Invoke();
        }
    }
}
