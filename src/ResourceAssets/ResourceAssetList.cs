using System;
using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// The defs of a container, in order. A list that also answers Length, as an array would.
    /// </summary>
    [Serializable]
    public class ResourceAssetList<V> : List<V>
    {
        public ResourceAssetList()
        {
        }

        public ResourceAssetList(IEnumerable<V> items) : base(items)
        {
        }

        public int Length => Count;
    }
}
