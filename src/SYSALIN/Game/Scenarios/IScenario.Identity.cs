namespace SYSALIN.Game.Scenarios
{
    public partial interface IScenario
    {
        /// <summary>
        /// The id of the scenario's asset as text; empty for a scenario without one.
        /// </summary>
        string Guid => string.Empty;

        /// <summary>
        /// How much dynamic content the scenario takes, as a factor of each logic's MaxInstances.
        /// </summary>
        float ContentMultiplier => 1f;
    }
}
