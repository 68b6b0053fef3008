using UnityEngine.UIElements;

/// <summary>
/// Shows or hides one element through its display style.
/// </summary>
public class DisplayOrHideVisualElement
{
    public readonly VisualElement Element;

    public DisplayOrHideVisualElement(VisualElement element)
    {
        Element = element;
    }

    public void SetVisibility(bool visible)
    {
        if (Element != null)
            Element.style.display = visible ? DisplayStyle.Flex : DisplayStyle.None;
    }
}
