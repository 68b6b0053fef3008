using System.Collections.Generic;

namespace SYSALIN.Game.OrbitEffect
{
    /// <summary>
    /// The warning lines of the near-sun effect: three levels of overheat warning in each variation.
    /// </summary>
    public static class NearSunWarnings
    {
        public const int WARNING_LEVEL_COUNT = 3;

        /// <summary>
        /// The trigger names of every warning level in every variation, as the effect raises them
        /// ("NearSunOrbitEffect-FireWarning{level}-{variation}").
        /// </summary>
        public static List<string> GetAllWarningVariationLines(int variationCount)
        {
            var lines = new List<string>();
            for (int variation = 0; variation < variationCount; variation++)
            {
                for (int level = 0; level < WARNING_LEVEL_COUNT; level++)
                {
                    lines.Add($"NearSunOrbitEffect-FireWarning{level}-{variation}");
                }
            }
            return lines;
        }
    }
}
