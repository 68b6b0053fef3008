namespace SYSALIN
{
    /// <summary>
    /// Fixed values of the ship simulation.
    /// </summary>
    public static class SimulationConstants
    {
        /// <summary>
        /// The speed a fabricator works at with nothing speeding it up.
        /// </summary>
        public const float FABRICATOR_BASE_OPERATION_SPEED = 1f;
    }
}
