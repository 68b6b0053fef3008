using System.Collections.Generic;

namespace SYSALIN.Game
{
    public partial class WarningManager
    {
        /// <summary>
        /// The warning lines registered, in the order they came.
        /// </summary>
        public readonly List<string> registeredWarningLines = new List<string>();

        /// <summary>
        /// Registers a set of warning lines in several variations and picks the variation to use,
        /// at random.
        /// </summary>
        public int AddNewVariationLineToWarns(IEnumerable<string> lines, int variationCount)
        {
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    if (!registeredWarningLines.Contains(line))
                    {
                        registeredWarningLines.Add(line);
                    }
                }
            }
            return variationCount > 0 ? UnityEngine.Random.Range(0, variationCount) : 0;
        }
    }
}
