using System.Collections.Generic;
using SYSALIN.Objects;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// A bundle's slot for one ingredient: the carryable it holds, and its name.
    /// </summary>
    public class BundleIngredientSlot : MonoBehaviour
    {
        [System.Serializable]
        public class Info
        {
            public string Name;
        }

        public Info SlotInfo = new Info();

        /// <summary>
        /// The carryable in the slot; none while it is empty.
        /// </summary>
        public CarryableObject CarryableObject;

        /// <summary>
        /// The carryables in the slot: its one carryable, or none.
        /// </summary>
        public IEnumerable<CarryableObject> ContainedCarryableObjects
        {
            get
            {
                if (CarryableObject != null)
                {
                    yield return CarryableObject;
                }
            }
        }
    }
}
