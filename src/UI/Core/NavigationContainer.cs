using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// A top-level group of navigable elements, shown under a title.
    /// </summary>
    public class NavigationContainer : VisualElement
    {
        /// <summary>
        /// The container's title.
        /// </summary>
        public readonly Label DisplayName = new Label();

        public NavigationContainer()
        {
            Add(DisplayName);
        }
    }
}
