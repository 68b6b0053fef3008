using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Client.Utils
{
    public partial class CsObjectReference
    {
        /// <summary>
        /// The candidates this reference matches, in the order given; null when none matches.
        /// </summary>
        public PromotionResult? TryPromoteObjects(IEnumerable<OrbitObject> candidates)
        {
            var matches = new List<OrbitObject>();
            foreach (var candidate in candidates)
            {
                if (TryPromoteObject(candidate) != null)
                {
                    matches.Add(candidate);
                }
            }

            return matches.Count > 0 ? new PromotionResult(matches) : (PromotionResult?)null;
        }

        /// <summary>
        /// The objects a reference was promoted to.
        /// </summary>
        public readonly struct PromotionResult
        {
            public readonly List<OrbitObject> TargetObjects;

            public PromotionResult(List<OrbitObject> targetObjects)
            {
                TargetObjects = targetObjects;
            }
        }
    }
}
