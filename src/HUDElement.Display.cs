using UnityEngine.UIElements;

public abstract partial class HUDElement
{
    /// <summary>
    /// Shows (display flex) or hides (display none) one element of the HUD; nothing for null.
    /// </summary>
    public void SetDisplay(VisualElement element, bool visible)
    {
        if (element == null)
        {
            return;
        }

        element.style.display = visible ? DisplayStyle.Flex : DisplayStyle.None;
    }
}
