using UnityEngine.UIElements;

/// <summary>
/// Hands the menu navigation to the navigator inside an element, or takes it back.
/// </summary>
public static class NavExtensions
{
    /// <summary>
    /// The element's navigator takes the moves; resetFocus starts it from its first element,
    /// immediate skips the short delay.
    /// </summary>
    public static void NavOnEnter(this VisualElement element, bool resetFocus, bool immediate)
    {
        NavigatorVE navigator = Navigator(element);
        if (navigator == null)
            return;

        if (resetFocus)
            navigator.FocusedElement = null;
        navigator.Enable(immediate ? 0 : 10);
    }

    public static void NavOnExit(this VisualElement element)
    {
        NavigatorVE navigator = Navigator(element);
        if (navigator != null)
            NavigatorVE.DisableNav(navigator);
    }

    private static NavigatorVE Navigator(VisualElement element)
    {
        return element as NavigatorVE ?? element?.Q<NavigatorVE>();
    }
}
