using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Lookups on a panel's element tree.
    /// </summary>
    public static class PanelExtensions
    {
        /// <summary>
        /// The element's ancestor that sits directly under the panel's root (the element itself
        /// when it is one); null for a null element.
        /// </summary>
        public static VisualElement FindRootParent(this IPanel panel, VisualElement element)
        {
            if (element == null)
            {
                return null;
            }

            var root = panel?.visualTree;
            var current = element;
            while (current.parent != null && current.parent != root)
            {
                current = current.parent;
            }

            return current;
        }
    }
}
