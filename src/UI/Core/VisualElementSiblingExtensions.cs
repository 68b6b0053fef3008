using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Moves an element next to another one.
    /// </summary>
    public static class VisualElementSiblingExtensions
    {
        /// <summary>
        /// Moves the element under the other one's parent, just after it.
        /// </summary>
        public static void AddAsSiblingOf(this VisualElement element, VisualElement sibling)
        {
            if (element == null || sibling?.parent == null)
                return;
            var parent = sibling.parent;
            element.RemoveFromHierarchy();
            parent.Insert(parent.IndexOf(sibling) + 1, element);
        }
    }
}
