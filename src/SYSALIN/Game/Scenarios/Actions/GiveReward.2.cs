using System;
using SYSALIN.Rewards;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Activates the configured reward on the local client only.
    /// </summary>
    [Serializable]
    public class GiveReward : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public RewardModel reward;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            reward.ActivateClientside();
        }
    }
}
