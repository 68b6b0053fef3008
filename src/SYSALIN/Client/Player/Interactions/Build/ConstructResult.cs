using System;
using System.Collections.Generic;

namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// What a finished build process changed: the module results it applies to the ship's module
    /// tally and the players whose experience changed with it. Not the ship-side
    /// <see cref="SYSALIN.Ship.Hull.ConstructResult"/> enum, which says whether a build may start.
    /// </summary>
    [Serializable]
    public class ConstructResult
    {
        /// <summary>
        /// How many modules of each type index stand, as the applied results leave them.
        /// </summary>
        public static readonly Dictionary<int, int> ModuleCounts = new Dictionary<int, int>();

        /// <summary>
        /// Raised for each module result as it is applied.
        /// </summary>
        public static event Action<ModuleResult> ModuleResultApplied;

        public ModuleResult[] results = Array.Empty<ModuleResult>();

        /// <summary>
        /// How many of <see cref="results"/> are filled in.
        /// </summary>
        public int ResultCount;

        public List<PlayerResult> playerResults = new List<PlayerResult>();

        /// <summary>
        /// Adds each filled-in result's change to the module tally, once: a second call applies nothing.
        /// </summary>
        public void Apply()
        {
            int count = System.Math.Min(ResultCount, results?.Length ?? 0);
            for (int i = 0; i < count; i++)
            {
                ModuleResult result = results[i];
                ModuleCounts.TryGetValue(result.typeIndex, out int current);
                ModuleCounts[result.typeIndex] = current + result.change;
                ModuleResultApplied?.Invoke(result);
            }

            ResultCount = 0;
        }
    }
}
