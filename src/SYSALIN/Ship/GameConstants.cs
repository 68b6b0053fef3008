namespace SYSALIN.Ship
{
    /// <summary>
    /// Fixed values of the crew ship's systems.
    /// </summary>
    public static partial class GameConstants
    {
        /// <summary>
        /// Below this fill (a fraction of full) a shield runs on auxiliary power.
        /// </summary>
        public const float auxiliaryShieldPowerThreshold = 0.25f;

        /// <summary>
        /// The room property key under which hull breaches are shared.
        /// </summary>
        public const string hullBreachNamePropertyKey = "HullBreach";
    }
}
