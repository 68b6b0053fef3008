using System;
using UnityEngine.UIElements;

namespace UI
{
    /// <summary>
    /// Helpers for building and walking element trees.
    /// </summary>
    public static class FormatUtils
    {
        /// <summary>
        /// Runs the action on every element under the root, depth first, the root excluded.
        /// </summary>
        public static void ForeachChildRecursively(VisualElement root, Action<VisualElement> action)
        {
            foreach (VisualElement child in root.Children())
            {
                action(child);
                ForeachChildRecursively(child, action);
            }
        }

        public static void AddStyleClasses(VisualElement element, params string[] classNames)
        {
            foreach (string className in classNames)
            {
                element.AddToClassList(className);
            }
        }
    }
}
