using UnityEngine.UIElements;

/// <summary>
/// Focus overrides over a whole list: after a list is rebuilt, each of its focus-override elements
/// is marked for the navigator while its condition holds.
/// </summary>
public static class FocusOverrideExtensions
{
    public static void SetFocusOverride(this VisualElement root)
    {
        if (root == null)
            return;
        root.Query<FocusOverrideVE>().ForEach(element =>
            element.EnableInClassList(NavigatorVE.NAVIGATOR_FOCUS_OVERRIDE, element.Condition == null || element.Condition()));
    }
}
