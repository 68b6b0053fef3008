/*
 * Scenario action that starts the timer on each object the target reference resolves for the
 * context, by calling StartTimer on that object's TimerObject component.
 */
using System;
using Gameplay.SpacePlatforms;
using SYSALIN.Client.Utils;
using SYSALIN.Utils;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class StartTimerObject : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public CsObjectReference target;
        
        public override void Invoke(Classifier.ClassifierContext context)
        {
            foreach (var targetIdentifier in target.GetIdentifiers(context, false))
            {
                targetIdentifier.GetComponent<TimerObject>().StartTimer();
            }
        }
    }
}
