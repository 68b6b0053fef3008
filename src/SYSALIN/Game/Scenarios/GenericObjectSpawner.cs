using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Spawns copies of clone-star object prefabs from their references and keeps what it
    /// spawned.
    /// </summary>
    public class GenericObjectSpawner
    {
        public readonly List<AbstractCloneStarObject> Spawned = new List<AbstractCloneStarObject>();

        /// <summary>
        /// A copy of the referenced prefab as an orbit object, or null when the reference has no
        /// prefab or it is no orbit object.
        /// </summary>
        public static OrbitObject GetObject(CloneStarObjectRef objectRef)
        {
            var prefab = objectRef?.GetObject();
            return prefab == null ? null : UnityEngine.Object.Instantiate(prefab) as OrbitObject;
        }

        /// <summary>
        /// A copy of the referenced prefab at the point and rotation, or null when there is no
        /// prefab.
        /// </summary>
        public AbstractCloneStarObject SpawnByGUID(CloneStarObjectRef objectRef, Vector3 position, Quaternion rotation)
        {
            var prefab = objectRef?.GetObject();
            if (prefab == null)
            {
                return null;
            }
            var copy = UnityEngine.Object.Instantiate(prefab, position, rotation);
            Spawned.Add(copy);
            return copy;
        }
    }
}
