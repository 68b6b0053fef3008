using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// Which object stands at each loot spawn location, so a location keeps its loot when it is
    /// set up again and two pieces of loot never share one.
    /// </summary>
    public static class LootSpawnLocator
    {
        static readonly Dictionary<Transform, GameObject> assigned = new Dictionary<Transform, GameObject>();

        /// <summary>
        /// The live object assigned to the location; false when there is none.
        /// </summary>
        public static bool TryGetAssignedSpawnLocation(Transform location, out GameObject assignedObject)
        {
            assignedObject = null;
            if (location == null || !assigned.TryGetValue(location, out var found))
            {
                return false;
            }
            if (found == null)
            {
                assigned.Remove(location);
                return false;
            }
            assignedObject = found;
            return true;
        }

        /// <summary>
        /// Assigns the object to the location; false when the location is missing or another live
        /// object already stands there.
        /// </summary>
        public static bool TryAssignSpawnLocation(Transform location, GameObject assignedObject)
        {
            if (location == null || assignedObject == null)
            {
                return false;
            }
            if (TryGetAssignedSpawnLocation(location, out var current) && current != assignedObject)
            {
                return false;
            }
            assigned[location] = assignedObject;
            return true;
        }
    }
}
