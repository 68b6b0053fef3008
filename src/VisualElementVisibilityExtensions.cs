using UnityEngine.UIElements;

/// <summary>
/// Shows or hides an element while it keeps its place in the layout.
/// </summary>
public static class VisualElementVisibilityExtensions
{
    public static void Visible(this VisualElement element, bool visible)
    {
        element.style.visibility = visible ? Visibility.Visible : Visibility.Hidden;
    }
}
