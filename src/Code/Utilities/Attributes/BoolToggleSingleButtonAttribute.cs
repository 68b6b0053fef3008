/*
 * Carries a button label for a bool; a null or empty label falls back to "Toggle".
 */
using UnityEngine;

namespace Code.Utilities.Attributes
{
    public class BoolToggleSingleButtonAttribute : PropertyAttribute
    {
        public readonly string label;
        public string ButtonLabel => string.IsNullOrEmpty(label) ? "Toggle" : label;
    }
}
