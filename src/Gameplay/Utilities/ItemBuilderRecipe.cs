<<<<<<< HEAD
namespace Gameplay.Utilities
{
    using UnityEngine;

    /// <summary>
    /// A recipe that builds an item into a slot of a build grid. As a modifier source, the mods
    /// of a recipe are described to the player unless it sits in the "HDD" grid.
=======
using UnityEngine;

namespace Gameplay.Utilities
{
    /// <summary>
    /// A recipe that builds an item from parts placed on a grid; the modifiers it grants name it
    /// as their source.
>>>>>>> session2
    /// </summary>
    public class ItemBuilderRecipe : ScriptableObject, IModifierSource
    {
        /// <summary>
<<<<<<< HEAD
        /// The grid whose slot this recipe fills.
=======
        /// The grid the recipe's parts are placed on.
>>>>>>> session2
        /// </summary>
        public ScriptableObject GridAssignment;
    }
}
