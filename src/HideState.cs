using UnityEngine.UIElements;

/// <summary>
/// The state a panel is taken to: shown or hidden.
/// </summary>
public enum HideState
{
    TO_VISIBLE,
    TO_INVISIBLE
}

/// <summary>
/// Shows and hides elements by HideState.
/// </summary>
public static class HideStateExtensions
{
    public const string HiddenClass = "hidden";

    /// <summary>
    /// Shows the element, or hides it and takes it out of the layout.
    /// </summary>
    public static void SetState(this VisualElement element, HideState state)
    {
        if (element == null) return;
        bool visible = state == HideState.TO_VISIBLE;
        element.style.display = visible ? DisplayStyle.Flex : DisplayStyle.None;
        element.EnableInClassList(HiddenClass, !visible);
    }
}
