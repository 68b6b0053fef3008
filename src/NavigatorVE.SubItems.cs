using System;
using UnityEngine.UIElements;

partial class NavigatorVE
{
    /// <summary>
    /// Elements with this class are the items inside a scroll view that navigation can step into.
    /// </summary>
    public const string NAV_SUB_ITEM = "navigator-sub-item";

    /// <summary>
    /// Set on a text element while its field holds the navigator's full focus.
    /// </summary>
    public const string FULL_FOCUS_CLASS = "navigator-full-focus";

    /// <summary>
    /// True while a move started by MoveTo has not finished; its callback clears it.
    /// </summary>
    public bool stopNavigation;

    /// <summary>
    /// Focuses target and runs onArrived once the focus is applied. Navigation is stopped until
    /// onArrived clears stopNavigation. enterFromEnd, instant and duration describe the move as the
    /// caller wants it; the element is focused at once.
    /// </summary>
    public void MoveTo(VisualElement target, Action onArrived, bool enterFromEnd = false, bool instant = false, float duration = 1f)
    {
        if (target == null || !TryFocusElement(target))
        {
            stopNavigation = false;
            return;
        }

        stopNavigation = true;
        schedule.Execute(() => onArrived?.Invoke());
    }

    /// <summary>
    /// The element this navigator has focused, or null.
    /// </summary>
    public VisualElement GetFocusedElement()
    {
        return FocusedElement;
    }
}
