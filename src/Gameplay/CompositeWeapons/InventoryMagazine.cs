using System;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A magazine holding a count of rounds; its capacity keeps how many were taken out of it.
    /// </summary>
    public class InventoryMagazine : Magazine
    {
        /// <summary>
        /// The rounds the magazine holds.
        /// </summary>
        [SerializeField] public int Amount;

        [SerializeField] public MagazineCapacity Capacity = new MagazineCapacity();

        /// <summary>
        /// How many rounds fit, and how many were taken out.
        /// </summary>
        [Serializable]
        public class MagazineCapacity
        {
            public int Max;
            public int RemovedAmount;
        }
    }
}
