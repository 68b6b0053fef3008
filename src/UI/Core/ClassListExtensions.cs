using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>Class list helpers for elements.</summary>
    public static class ClassListExtensions
    {
        /// <summary>Puts the class on while active and takes it off otherwise.</summary>
        public static void ToggleClassActive(this VisualElement element, string className, bool active)
        {
            element.EnableInClassList(className, active);
        }

        /// <summary>Adds the class when the condition holds and removes it otherwise.</summary>
        public static void ConditionalAddToClassList(this VisualElement element, string className, bool condition)
        {
            element.EnableInClassList(className, condition);
        }
    }
}
