/*
 * Keeps a static registry of loaded dynamic scenario logic and caps how many instances of each
 * concrete type may load. SetDynamicReferences assigns the scenario owner and passes each logic to
 * TryLoadScenarioLogic. ResetDynamicContentCounter empties the registry, so the caps count
 * everything loaded since the last reset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using UI.Ping;

namespace Gameplay.Quests
{
    public static class QuestLogicExtensions
    {
        public static List<IDynamicScenarioLogic> loadedScenarioLogicInstances = new ();


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetDynamicContentCounter()
        {
            loadedScenarioLogicInstances.Clear();
            // reset content
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TryLoadScenarioLogic(IDynamicScenarioLogic l, IScenario scenario, bool force)
        {
            if (!force)
            {
                // Counts by exact runtime type, so subclasses are counted separately. The limit is
                // a float: MaxInstances 2 with ContentMultiplier 1.5 gives 3, so a fourth instance
                // is refused once three are loaded. A multiplier of 0 refuses every instance.
                var cnt = loadedScenarioLogicInstances.Count(w => w.GetType() == l.GetType());
                float limit = l.MaxInstances * scenario.ContentMultiplier;

                if (cnt >= limit)
                {
                    LogUtils.Log($"component {l.GetType()} can't be instantiated at sector {scenario.Guid} because it reached the limit of {limit}", LogType.SpawnManager);
                    return;
                }
            }

            // A refused logic gets no scenario reference. With force set, the cap is skipped and
            // the instance still counts, so later unforced loads of that type can be refused.
            l.SetRuntimeScenarioReferenceString(scenario.Guid);
            loadedScenarioLogicInstances.Add(l);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDynamicReferences(this IQuestLogic questLogic, IScenario scenario, bool force = false)
        {
            questLogic.ScenarioOwner = scenario;
            foreach (var l in questLogic.liste)
                TryLoadScenarioLogic(l, scenario, force);
        }
    }
}
