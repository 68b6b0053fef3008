using UnityEngine;

namespace Gameplay.Utilities
{
    /// <summary>
    /// A recipe that builds an item from parts placed on a grid; the modifiers it grants name it
    /// as their source.
    /// </summary>
    public class ItemBuilderRecipe : ScriptableObject, IModifierSource
    {
        /// <summary>
        /// The grid the recipe's parts are placed on.
        /// </summary>
        public ScriptableObject GridAssignment;
    }
}
