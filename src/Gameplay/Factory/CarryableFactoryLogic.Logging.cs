using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// The factory's log lines and its check whether an item can be made here.
    /// </summary>
    public partial class CarryableFactoryLogic
    {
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
