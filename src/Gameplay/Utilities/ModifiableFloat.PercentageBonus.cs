using UnityEngine;

namespace Gameplay.Utilities
{
    public partial class ModifiableFloat
    {
        /// <summary>
        /// Multiplies the value by the percentage (1 = 100%, the value unchanged; 1.5 = half as much
        /// again) once for each stack, under the source given, and hands the modifier back so it
        /// can be taken off again.
        /// </summary>
        public FloatModifier AddPercentageBonus(int stacks, float percentage, object source)
        {
            return AddModifier(source, ModifierType.Multiply, Mathf.Pow(percentage, stacks), null);
        }
    }
}
