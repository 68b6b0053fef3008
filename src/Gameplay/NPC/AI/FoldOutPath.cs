using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// One step of a spawn path unfolded from a unit entry, from the entry back to the path's
    /// start.
    /// </summary>
    public class FoldOutPath
    {
        /// <summary>
        /// The entry of this step.
        /// </summary>
        public UnitEntry basePath;

        public FoldOutPath(UnitEntry entry)
        {
            basePath = entry;
        }

        /// <summary>
        /// The entry and every step before it, each once.
        /// </summary>
        public static IEnumerable<FoldOutPath> GetAllPathsOf(UnitEntry entry)
        {
            var seen = new HashSet<UnitEntry>();
            UnitEntry current = entry;
            while (current != null && seen.Add(current))
            {
                yield return new FoldOutPath(current);
                current = current is DirectionalUnitEntry directional ? directional.previous : null;
            }
        }
    }
}
