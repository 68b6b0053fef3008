using System;
using System.Collections.Generic;
using SYSALIN.Ship.Object;

namespace SYSALIN.Space
{
    /// <summary>
    /// The resources the ship holds in space, by type.
    /// </summary>
    public class ShipResourceStorage
    {
        public readonly ResourceTable Resources;

        /// <summary>
        /// Raised with a stored resource's type and new amount when some is added or spent.
        /// </summary>
        public event Action<ResourceType, int> ResourceChanged;

        public ShipResourceStorage()
        {
            Resources = new ResourceTable(this);
        }

        /// <summary>
        /// The stored entry for <paramref name="type"/>, if the ship holds any.
        /// </summary>
        public bool TryGetExistingResourceData(ResourceType type, out ShipResourceData data)
        {
            return Resources.TryGetValue(type, out data);
        }

        /// <summary>
        /// The entries by type; an entry put in tells the storage of its changes.
        /// </summary>
        public class ResourceTable : Dictionary<ResourceType, ShipResourceData>
        {
            private readonly ShipResourceStorage _storage;

            public ResourceTable(ShipResourceStorage storage)
            {
                _storage = storage;
            }

            public new ShipResourceData this[ResourceType type]
            {
                get => base[type];
                set
                {
                    Watch(type, value);
                    base[type] = value;
                }
            }

            public new void Add(ResourceType type, ShipResourceData data)
            {
                base.Add(type, data);
                Watch(type, data);
            }

            private void Watch(ResourceType type, ShipResourceData data)
            {
                data.Changed += amount => _storage.ResourceChanged?.Invoke(type, amount);
            }
        }
    }
}
