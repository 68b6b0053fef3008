using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Showing the ratio driver and its content, and putting it into a document.
    /// </summary>
    public partial class AspectRatioVE
    {
        /// <summary>
        /// Whether the element is laid out and drawn.
        /// </summary>
        public bool display
        {
            get => style.display.value != DisplayStyle.None;
            set => style.display = value ? DisplayStyle.Flex : DisplayStyle.None;
        }

        /// <summary>
        /// Shows or hides the element, and keeps the ratio driven only while shown.
        /// </summary>
        public void SetActive(bool active)
        {
            display = active;
            Toggle(active);
        }

        /// <summary>
        /// Puts the element under the document's root, once.
        /// </summary>
        public void SetDocument(UIDocument document)
        {
            if (document == null || document.rootVisualElement == null || parent == document.rootVisualElement)
                return;

            document.rootVisualElement.Add(this);
        }
    }
}
