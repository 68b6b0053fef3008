namespace Gameplay.Utilities
{
    using UnityEngine;

    /// <summary>
    /// A recipe that builds an item into a slot of a build grid. As a modifier source, the mods
    /// of a recipe are described to the player unless it sits in the "HDD" grid.
    /// </summary>
    public class ItemBuilderRecipe : ScriptableObject, IModifierSource
    {
        /// <summary>
        /// The grid whose slot this recipe fills.
        /// </summary>
        public ScriptableObject GridAssignment;
    }
}
