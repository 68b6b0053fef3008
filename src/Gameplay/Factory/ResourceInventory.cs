using System;
using System.Collections.Generic;

namespace Gameplay.Factory
{
    /// <summary>
    /// What is stocked of one resource, slot by slot: each slot counts its items and tells when
    /// the count changes.
    /// </summary>
    public class ResourceInventory
    {
        /// <summary>
        /// A count that tells its listeners each new value.
        /// </summary>
        public class Counter
        {
            private int _value;

            public event Action<int> Changed;

            public int Value
            {
                get => _value;
                set
                {
                    if (_value == value)
                    {
                        return;
                    }

                    _value = value;
                    Changed?.Invoke(value);
                }
            }
        }

        public class Slot
        {
            public readonly Counter ItemCount = new Counter();
        }

        /// <summary>
        /// The slots; one to begin with.
        /// </summary>
        public readonly List<Slot> slots = new List<Slot> { new Slot() };
    }
}
