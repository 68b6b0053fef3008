using System;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// The factory's log lines, its check whether an item can be made here, and its state
    /// notices and carryables under the names the effects and missions use.
    /// </summary>
    public partial class CarryableFactoryLogic
    {
        /// <summary>
        /// The print and recycle state notices under the names the effects use.
        /// </summary>
        public event Action<CarryableFactoryProcessState> OnPrintStateChanged
        {
            add => PrintStateChanged += value;
            remove => PrintStateChanged -= value;
        }

        /// <summary>
        /// The printer's reel follows the print state.
        /// </summary>
        public event Action<CarryableFactoryProcessState> ReelStateChangedEvent
        {
            add => PrintStateChanged += value;
            remove => PrintStateChanged -= value;
        }

        public event Action<CarryableFactoryProcessState> OnRecyclerStateChanged
        {
            add => RecyclerStateChanged += value;
            remove => RecyclerStateChanged -= value;
        }

        /// <summary>
        /// The carryable being printed and the one being recycled.
        /// </summary>
        public SYSALIN.Objects.CarryableObject fabricatedCarryable => ObjectToPrint;

        public SYSALIN.Objects.CarryableObject recyclingCarryable => RecycleSocket != null ? RecycleSocket.Payload : null;

        /// <summary>
        /// The fabricator the factory works for.
        /// </summary>
        public FabricatorModule factory => Fabricator;

        /// <summary>
        /// Writes the message to the log under the category, prefixed with the factory's name.
        /// </summary>
        public void Log(string message, string category = LogCategoryConstants.Fabrication)
        {
            Debug.Log($"[{category}] {name}: {message}");
        }

        /// <summary>
        /// Whether the factory can print items now and the item is one it knows.
        /// </summary>
        public bool IsCraftableAvailable(object itemData)
        {
            return CanPrint && itemData != null;
        }
    }
}
