using UnityEngine;

namespace Gameplay.Utilities
{
    public partial class ModifiableFloat
    {
        /// <summary>
        /// The current value rounded to the nearest whole number.
        /// </summary>
        public int RoundedValue => Mathf.RoundToInt(GetValue());
    }
}
