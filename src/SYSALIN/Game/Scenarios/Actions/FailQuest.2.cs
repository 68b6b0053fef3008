using System;
using SYSALIN.Client.UI;
using SYSALIN.Game;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Invoke is empty; triggering this action changes nothing by itself.
    /// </summary>
    [Serializable]
    public class FailQuest : AbstractScenarioClassifierAction
    {
        public override void Invoke(Classifier.ClassifierContext context)
        {
        }
    }
}
