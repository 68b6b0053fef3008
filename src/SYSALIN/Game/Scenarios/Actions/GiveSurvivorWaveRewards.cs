/*
 * Scenario action that activates, client side and in list order, each wave reward held by the
 * client's NPC generator group, without reading the classifier context.
 */
using System;
using SYSALIN.Game;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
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
