using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Finds the active objects near a point.
    /// </summary>
    public class ObjectActivationSystem
    {
        public static ObjectActivationSystem Instance { get; } = new ObjectActivationSystem();

        /// <summary>
        /// The active carryables whose squared distance from <paramref name="position"/> is at
        /// most <paramref name="squaredRadius"/>.
        /// </summary>
        public List<CarryableObject> GetCarryablesWithinRadius(Vector3 position, float squaredRadius)
        {
            var found = new List<CarryableObject>();
            foreach (var carryable in UnityEngine.Object.FindObjectsOfType<CarryableObject>())
            {
                if ((carryable.transform.position - position).sqrMagnitude <= squaredRadius)
                {
                    found.Add(carryable);
                }
            }
            return found;
        }
    }
}
