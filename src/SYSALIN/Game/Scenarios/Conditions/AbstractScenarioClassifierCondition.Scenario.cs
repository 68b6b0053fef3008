namespace SYSALIN.Game.Scenarios.Conditions
{
    /// <summary>
    /// The scenario a condition belongs to, reached through its classifier.
    /// </summary>
    public abstract partial class AbstractScenarioClassifierCondition
    {
        /// <summary>
        /// The quest that owns this condition's classifier; null while no classifier or quest owns
        /// it.
        /// </summary>
        public IScenario scenario => classifierOwner != null ? classifierOwner.scenarioOwner : null;
    }
}
