using System.Linq;
using UnityEngine.UIElements;

namespace UI
{
    /// <summary>
    /// Finds the elements navigation can step to inside a container.
    /// </summary>
    public static class NavigatorUtility
    {
        /// <summary>
        /// The first focusable, enabled and visible element below root, in tree order; null if none.
        /// </summary>
        public static VisualElement SearchFirst(VisualElement root)
        {
            return root.Query<VisualElement>().Where(IsNavigable).ToList().FirstOrDefault();
        }

        /// <summary>
        /// The last focusable, enabled and visible element below root, in tree order; null if none.
        /// </summary>
        public static VisualElement SearchLast(VisualElement root)
        {
            return root.Query<VisualElement>().Where(IsNavigable).ToList().LastOrDefault();
        }

        private static bool IsNavigable(VisualElement ve)
        {
            return ve.canGrabFocus && ve.enabledInHierarchy && ve.visible;
        }

        /// <summary>
        /// The focused element of the panel when it lies inside the view; null otherwise.
        /// </summary>
        public static VisualElement GetFocusedElement(this ScrollView view)
        {
            var focused = view.focusController?.focusedElement as VisualElement;
            return focused != null && view.Contains(focused) ? focused : null;
        }
    }
}
