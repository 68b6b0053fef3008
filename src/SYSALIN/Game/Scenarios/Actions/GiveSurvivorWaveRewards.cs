using System;
using SYSALIN.Client.Networking;
using Client.Networking;
using SYSALIN.Client.UI.Pause;
using SYSALIN.Game;
using SYSALIN.Utils.SerializationInterface;
using DebugGraph;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Activates every wave reward held by the client's NPC generator group, locally, in list
    /// order.
    /// </summary>
    [Serializable]
    public class GiveSurvivorWaveRewards : AbstractScenarioClassifierAction
    {
        public override void Invoke(Classifier.ClassifierContext context)
        {
            foreach (var reward in Client.Client.Instance.NpcGeneratorGroup.waveRewards)
            {
                reward.ActivateClientside();
            }
        }
    }
}
