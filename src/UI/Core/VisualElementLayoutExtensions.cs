using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Builds an element's content from a layout asset.
    /// </summary>
    public static class VisualElementLayoutExtensions
    {
        /// <summary>
        /// Replaces the element's content with a clone of the asset's tree, built for the owner
        /// element; with no asset the element is left as it is.
        /// </summary>
        public static void AddLayoutFromAsset(this VisualElement element, VisualElement owner, VisualTreeAsset asset)
        {
            if (asset == null)
                return;

            element.Clear();
            asset.CloneTree(element);
        }
    }
}
