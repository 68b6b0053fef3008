using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A place that holds carryables for the player; tells when a carryable is loaded into one or
    /// picked up from it.
    /// </summary>
    public class InventorySector : MonoBehaviour
    {
        public static event Action<InventorySector> OnCarryableLoad;
        public static event Action<InventorySector> OnCarryablePickedUp;

        public readonly List<SYSALIN.Objects.CarryableObject> Carryables = new List<SYSALIN.Objects.CarryableObject>();

        public void Load(SYSALIN.Objects.CarryableObject carryable)
        {
            Carryables.Add(carryable);
            OnCarryableLoad?.Invoke(this);
        }

        public void PickUp(SYSALIN.Objects.CarryableObject carryable)
        {
            if (Carryables.Remove(carryable))
            {
                OnCarryablePickedUp?.Invoke(this);
            }
        }
    }
}
