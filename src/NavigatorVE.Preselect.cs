using System.Collections.Generic;
using UnityEngine.UIElements;

public partial class NavigatorVE
{
    /// <summary>
    /// Elements to show as chosen when the navigator opens (the selected entry of a dropdown list).
    /// </summary>
    public readonly List<VisualElement> PreselectedElementActive = new List<VisualElement>();

    /// <summary>
    /// Keeps focus inside this navigator: when its focused element is missing or outside it, the
    /// first preselected element (else the first focusable one) is focused.
    /// </summary>
    public void EnsureFocusIsRelative()
    {
        if (FocusedElement != null && Contains(FocusedElement))
            return;

        VisualElement target = PreselectedElementActive.Find(Contains) ?? GetNextFocusable(false);
        if (target != null)
            TryFocusElement(target);
    }

    /// <summary>
    /// Asks for this navigator to take the moves, on top of the others.
    /// </summary>
    public void ActiveRequested()
    {
        Enable();
    }
}
