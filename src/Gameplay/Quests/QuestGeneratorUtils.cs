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
            obj.state = ObjectiveState.INACTIVE;
            if (obj.classifier.Exists(l => l.condition is PlayerCountClassifierCondition))
            {
                obj.type = ObjectiveType.ACHIEVE_ON_ALL;
                return;
            }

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
