/*
 * Sets up an objective's completion rule. The objective starts inactive; its type is
 * ACHIEVE_ON_ALL when any classifier is triggered by PlayerCountChanged, and otherwise is picked
 * at random.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Quests
{
    public static class QuestGeneratorUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateObjectiveLogic(Objective obj)
        {
            obj.State = ObjectiveState.INACTIVE;
            if (obj.Classifiers.Exists(l => l.TriggerCondition is PlayerCountChanged))
            {
                obj.type = ObjectiveType.ACHIEVE_ON_ALL;
                return;
            }

            // Unity's integer Random.Range excludes the upper bound, so this yields 0 or 1 with
            // equal odds. It draws from UnityEngine.Random's shared state, not from a seeded
            // System.Random.
            switch (Random.Range(0, 2))
            {
                case 0:
                    obj.type = ObjectiveType.ACHIEVE_ON_ANY;
                    break;
                case 1:
                    obj.type = ObjectiveType.ACHIEVE_ON_ALL;
                    break;
            }
        }
    }
}
