namespace SYSALIN.Space
{
    /// <summary>
    /// The simulated world's fixed step.
    /// </summary>
    public static class World
    {
        /// <summary>
        /// Seconds per simulation tick: the physics step.
        /// </summary>
        public const float TICK_RATE = 0.02f;
    }
}
