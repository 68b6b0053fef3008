using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// Ingredient slots gathered under one id for a print: the slots, and dropping a carryable
    /// out of them.
    /// </summary>
    public class CarryableBundle
    {
        public readonly int UniqueId;

        public readonly BundleIdentity Identity;

        /// <summary>
        /// The bundle's slots.
        /// </summary>
        public readonly List<Component> carryablesSockets = new List<Component>();

        public CarryableBundle(int uniqueId, BundleIdentity identity)
        {
            UniqueId = uniqueId;
            Identity = identity;
        }

        /// <summary>
        /// Takes the object out of the slot that holds it and off the slot's transform.
        /// </summary>
        public void InventoryDrop(GameObject dropped, bool notify)
        {
            if (dropped == null)
            {
                return;
            }

            foreach (var socket in carryablesSockets)
            {
                if (socket is BundleIngredientSlot slot && slot.CarryableObject != null && slot.CarryableObject.gameObject == dropped)
                {
                    slot.CarryableObject = null;
                }
            }

            dropped.transform.SetParent(null, true);
        }
    }
}
