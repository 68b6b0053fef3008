using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A range around the player within which things wake up: from radiusMinimum to
    /// radiusMaximum, while enabled.
    /// </summary>
    [Serializable]
    public class PlayerActivationRange
    {
        public float radiusMinimum;
        public float radiusMaximum;
        public bool enabled;

        /// <summary>
        /// True when the distance lies in the range and the range is on.
        /// </summary>
        public bool Contains(float distance)
        {
            return enabled && distance >= radiusMinimum && distance <= radiusMaximum;
        }
    }
}
