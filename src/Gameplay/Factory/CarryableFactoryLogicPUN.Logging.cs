/*
 * Writes a warning prefixed with the fabrication log category and the object's name, passing this
 * object as the log context.
 */
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// The networked factory's warnings.
    /// </summary>
    public partial class CarryableFactoryLogicPUN
    {
        public void LogWarning(string message)
        {
            Debug.LogWarning($"[{LogCategoryConstants.Fabrication}] {name}: {message}", this);
        }
    }
}
