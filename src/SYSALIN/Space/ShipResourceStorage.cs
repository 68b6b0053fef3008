using System.Collections.Generic;
using SYSALIN.Ship.Object;

namespace SYSALIN.Space
{
    /// <summary>
    /// The resources the ship holds in space, by type.
    /// </summary>
    public class ShipResourceStorage
    {
        public readonly Dictionary<ResourceType, ShipResourceData> Resources = new Dictionary<ResourceType, ShipResourceData>();

        /// <summary>
        /// The stored entry for <paramref name="type"/>, if the ship holds any.
        /// </summary>
        public bool TryGetExistingResourceData(ResourceType type, out ShipResourceData data)
        {
            return Resources.TryGetValue(type, out data);
        }
    }
}
