using System.Collections.Generic;

namespace SYSALIN.Objects
{
    /// <summary>
    /// The carryables the game always keeps spawned, found through their markers.
    /// </summary>
    public class AlwaysSpawnedCarryables
    {
        public static AlwaysSpawnedCarryables Instance { get; } = new AlwaysSpawnedCarryables();

        /// <summary>
        /// The active carryables inside the always-spawned items now in the scene.
        /// </summary>
        public List<CarryableObject> ActiveCarryables
        {
            get
            {
                var carryables = new List<CarryableObject>();
                foreach (var item in UnityEngine.Object.FindObjectsOfType<AlwaysSpawnedItem>())
                {
                    var carryable = item.InnerCarryable;
                    if (carryable != null && carryable.isActiveAndEnabled)
                    {
                        carryables.Add(carryable);
                    }
                }
                return carryables;
            }
        }
    }
}
