using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Draws into a tooltip element: its style, and the title and body containers its text goes
    /// in (the children named "Title" and "Body", made when the element has none).
    /// </summary>
    public class TooltipDrawer
    {
        public readonly VisualElement Element;

        public TooltipDrawer(VisualElement element)
        {
            Element = element;
            titleContainer = element.Q<VisualElement>("Title");
            if (titleContainer == null)
            {
                titleContainer = new VisualElement { name = "Title" };
                element.Add(titleContainer);
            }
            bodyContainer = element.Q<VisualElement>("Body");
            if (bodyContainer == null)
            {
                bodyContainer = new VisualElement { name = "Body" };
                element.Add(bodyContainer);
            }
        }

        public IStyle Style => Element.style;

        /// <summary>
        /// The drawn tooltip's content.
        /// </summary>
        public TooltipDrawer Tooltip => this;

        public VisualElement titleContainer;

        public VisualElement bodyContainer;
    }
}
