using System;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The platform this one is docked to, as the ship's collision checks read it.
    /// </summary>
    public partial class MovingSpacePlatform
    {
        /// <summary>
        /// The platform this one hangs on; null while it flies free.
        /// </summary>
        [NonSerialized]
        public MovingSpacePlatform attachedToPlatform;

        /// <summary>
        /// True for the step in which this platform has just come off the one it hung on, so its
        /// colliders do not hit that platform at once.
        /// </summary>
        [NonSerialized]
        public bool didJustGetDetachedFromPlatform;
    }
}
