/*
 * Keeps each scenario's loaded content in load order, in a weak table so the list lasts only as
 * long as the scenario; Add appends each object once and Get reads the list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The dynamic content each scenario has loaded, kept for as long as the scenario lives.
    /// </summary>
    public static class ScenarioContent
    {
        public static readonly ConditionalWeakTable<IScenario, List<object>> loaded = new ConditionalWeakTable<IScenario, List<object>>();

        public static void Add(IScenario scenario, object content)
        {
            if (content == null)
            {
                return;
            }
            var list = loaded.GetOrCreateValue(scenario);
            // Re-adding an object keeps its first position, so reverse scans such as
            // GetActiveCheckpoint still see load order.
            if (!list.Contains(content))
            {
                list.Add(content);
            }
        }

        public static IReadOnlyList<object> Get(IScenario scenario)
        {
            // The empty list for an unknown scenario is not stored in the table.
            return loaded.TryGetValue(scenario, out var list) ? list : new List<object>();
        }
    }
}
