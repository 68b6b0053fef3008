using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The resources a carryable holds: an amount per resource asset.
    /// </summary>
    public class CarryableResourceWrapper
    {
        public readonly Dictionary<GUIDUnion, int> Resources = new Dictionary<GUIDUnion, int>();

        /// <summary>
        /// Sets how much of the resource the carryable holds; none removes it.
        /// </summary>
        public void SetResource(GUIDUnion resource, int amount)
        {
            if (amount <= 0)
            {
                Resources.Remove(resource);
                return;
            }
            Resources[resource] = amount;
        }

        public int GetResource(GUIDUnion resource)
        {
            return Resources.TryGetValue(resource, out int amount) ? amount : 0;
        }
    }
}
