/*
 * Sets the value true on each failure event from QuestManager. Validate also reports a scenario
 * that holds more than one of these conditions.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Gameplay.Quests;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class QuestFailed : AbstractScenarioClassifierCondition
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // Fires on any quest failing, not a particular quest. Deactivate removes the
            // subscription.
            QuestManager.OnQuestFailed += OnQuestFailed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            QuestManager.OnQuestFailed -= OnQuestFailed;
            base.Deactivate(gracefulShutdown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnQuestFailed(Quest obj)
        {
            // The failed quest is not inspected or passed into the context.
            SetValue(true, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;

            // Counts QuestFailed conditions across all classifiers of the owning scenario, this
            // one included. Two or more log an error against the scenario asset, and validation
            // still continues.
            if (classifierOwner.scenarioOwner
                .GetClassifiers()
                .SelectMany(c => c.GetAllConditions())
                .Count(c => c is QuestFailed) > 1)
                Debug.LogError($"Scenario {classifierOwner.scenarioOwner.Asset.name} has more than one QuestFailed conditions!", classifierOwner.scenarioOwner.Asset);
        }
    }
}
