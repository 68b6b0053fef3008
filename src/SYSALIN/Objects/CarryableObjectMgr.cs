using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Finds the carryables lying about, and knows the item currently waiting at the spawn dock.
    /// </summary>
    public class CarryableObjectMgr
    {
        public static CarryableObjectMgr Instance { get; } = new CarryableObjectMgr();

        /// <summary>
        /// The item at the spawn dock now, or null.
        /// </summary>
        public CarryableObject currentSpawnItem;

        private readonly List<CarryableObject> _inRadius = new List<CarryableObject>();

        /// <summary>
        /// The active carryables within <paramref name="radius"/> of <paramref name="position"/>;
        /// the list is reused by the next call.
        /// </summary>
        public List<CarryableObject> GetIncludedObjectsInRadiusNonAlloc(Vector3 position, float radius)
        {
            _inRadius.Clear();
            var radiusSquared = radius * radius;
            foreach (var carryable in UnityEngine.Object.FindObjectsOfType<CarryableObject>())
            {
                if ((carryable.transform.position - position).sqrMagnitude <= radiusSquared)
                {
                    _inRadius.Add(carryable);
                }
            }
            return _inRadius;
        }

        /// <summary>
        /// True when <paramref name="carryable"/> is the item waiting at the spawn dock.
        /// </summary>
        public bool IsObjectOnSpawn(CarryableObject carryable)
        {
            return carryable != null && carryable == currentSpawnItem;
        }
    }
}
