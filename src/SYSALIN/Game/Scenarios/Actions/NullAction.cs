using System;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// A classifier action that does nothing. 
    /// In gameplay this is seen for stuff that just relies on particle triggers/something else.
    /// </summary>
    [Serializable]
    public class NullAction : AbstractScenarioClassifierAction
    {
        /// <summary>
        /// Intentionally empty; events using this action rely only on their other effects.
        /// </summary>
        public override void Invoke(Classifier.ClassifierContext context) { }
    }
}
