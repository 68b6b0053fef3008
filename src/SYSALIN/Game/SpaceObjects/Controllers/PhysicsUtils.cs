namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Step sizes of the controllers' movement checks.
    /// </summary>
    public static class PhysicsUtils
    {
        /// <summary>
        /// Seconds looked ahead by a fine movement check: how far a craft goes in that time is
        /// the range it checks.
        /// </summary>
        public const float minStepSizeHigh = 0.5f;

        /// <summary>
        /// The share of a turn made in one fine step when steering toward a target.
        /// </summary>
        public const float minStepSizeHighSpeed = 0.05f;
    }
}
