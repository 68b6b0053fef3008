using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// The action of an empty slot: invoking it changes nothing.
    /// </summary>
    [Serializable]
    public class PassiveAction : AbstractScenarioClassifierAction
    {
        public override void Invoke(Classifier.ClassifierContext context)
        {
        }
    }
}
