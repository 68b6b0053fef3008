namespace SYSALIN.Game.Scenarios.Actions
{
    public abstract partial class AbstractScenarioClassifierAction
    {
        /// <summary>
        /// True when the classifier fired around a player rather than an orbit object.
        /// </summary>
        public bool IsTargetingPlayer(Classifier.ClassifierContext context)
        {
            return context != null
                && context.ContainsKey(Classifier.ClassifierContextParameter.TriggeringPlayer)
                && !context.ContainsKey(Classifier.ClassifierContextParameter.TriggeringOrbitObject);
        }
    }
}
