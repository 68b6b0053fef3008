namespace SYSALIN.Game
{
    /// <summary>
    /// The game's tuning switches and thresholds, one set for the whole game.
    /// </summary>
    public class FeatureFlags
    {
        public static FeatureFlags Instance { get; } = new FeatureFlags();

        /// <summary>
        /// Above this ship temperature the most severe overheat warning (a fire) is raised.
        /// </summary>
        public float CriticalOverheatTriggerThresholdTemperature = 100f;

        /// <summary>
        /// Above this ship temperature the critical overheat warning is raised.
        /// </summary>
        public float CriticalOverheatThresholdTemperature = 50f;
    }
}
