using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Marks an item the game always keeps spawned, and names the carryable inside it.
    /// </summary>
    public class AlwaysSpawnedItem : MonoBehaviour
    {
        [SerializeField] public CarryableObject innerCarryable;

        /// <summary>
        /// The carryable this item holds; the carryable on the same object unless set.
        /// </summary>
        public CarryableObject InnerCarryable => innerCarryable != null ? innerCarryable : GetComponent<CarryableObject>();
    }
}
