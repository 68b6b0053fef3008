using System;
using SYSALIN.Client.Networking;
using SYSALIN.Client.UI;
using SYSALIN.Client.UI.Pause;
using SYSALIN.Game;
using SYSALIN.Utils.Serialization;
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
