using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// LootSpawnLocation as its loot area fills it: the places it can spawn at, and its registration
    /// as a lootable location once an item is assigned.
    /// </summary>
    public partial class LootSpawnLocation
    {
        /// <summary>
        /// Set once an item was assigned and the location registered as lootable.
        /// </summary>
        [System.NonSerialized]
        public bool HasLootable;

        /// <summary>
        /// Every place the item can spawn at: the possible locations, or the location's own
        /// transform when it lists none.
        /// </summary>
        public IEnumerable<Transform> GetSpawnLocations()
        {
            bool any = false;
            if (PossibleSpawnLocations != null)
            {
                foreach (Transform location in PossibleSpawnLocations)
                {
                    if (location != null)
                    {
                        any = true;
                        yield return location;
                    }
                }
            }

            if (!any)
            {
                yield return spawnLocationTransform != null ? spawnLocationTransform : transform;
            }
        }

        /// <summary>
        /// Registers the location with its orbit object when an item is assigned to it.
        /// </summary>
        public void AddLootable()
        {
            if (!initialized)
            {
                Initialize();
            }

            HasLootable = assignedItem != null;
            if (HasLootable && parentOrbitObject != null && !parentOrbitObject.registeredLootLocations.Contains(this))
            {
                parentOrbitObject.registeredLootLocations.Add(this);
            }
        }
    }
}
