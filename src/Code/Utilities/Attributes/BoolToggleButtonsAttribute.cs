/*
 * Carries the two labels an inspector drawer shows for a bool; a null or empty label falls back to
 * "True" or "False".
 */
using UnityEngine;

namespace Code.Utilities.Attributes
{
    public class BoolToggleButtonsAttribute : PropertyAttribute
    {
        public readonly string textTrue;
        public readonly string textFalse;

        public BoolToggleButtonsAttribute(string textTrue, string textFalse)
        {
            this.textTrue = textTrue;
            this.textFalse = textFalse;
        }

        public string TrueLabel => string.IsNullOrEmpty(textTrue) ? "True" : textTrue;
        public string FalseLabel => string.IsNullOrEmpty(textFalse) ? "False" : textFalse;
    }
}
