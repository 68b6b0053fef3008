using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// A framed box: its frame is the element itself, and what it shows goes into its container.
    /// </summary>
    public class BoxContainerVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<BoxContainerVE, UxmlTraits> { }

        public const string BOX_CONTAINER = "box-container";
        public const string BOX_CONTAINER_CONTENT = "box-container__content";

        public VisualElement container;

        public BoxContainerVE()
        {
            AddToClassList(BOX_CONTAINER);
            container = new VisualElement { name = "container" };
            container.AddToClassList(BOX_CONTAINER_CONTENT);
            Add(container);
        }
    }
}
