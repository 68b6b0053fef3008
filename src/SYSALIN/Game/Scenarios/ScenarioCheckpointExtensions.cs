using System.Collections.Generic;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// A scenario's active checkpoint and the order of its sectors.
    /// </summary>
    public static class ScenarioCheckpointExtensions
    {
        /// <summary>
        /// The checkpoint loaded into the scenario last; null before any.
        /// </summary>
        public static ScenarioCheckpoint GetActiveCheckpoint(this IScenario scenario)
        {
            IReadOnlyList<object> content = ScenarioContent.Get(scenario);
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i] is ScenarioCheckpoint checkpoint)
                {
                    return checkpoint;
                }
            }
            return null;
        }

        /// <summary>
        /// The sector's place in the scenario's sector list; -1 when the scenario has no such sector.
        /// </summary>
        public static int GetSectorOrderIndex(this IScenario scenario, GameSessionSector sector)
        {
            return sector == null || scenario.Sectors == null ? -1 : scenario.Sectors.IndexOf(sector);
        }
    }
}
