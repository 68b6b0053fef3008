using System.Collections.Generic;
using UnityEngine.UIElements;

public partial class NavigatorVE
{
    /// <summary>
    /// The focusable elements this navigator was built with (empty for a navigator that finds its
    /// elements in its own children).
    /// </summary>
    public readonly List<FocusableVE> Elements = new List<FocusableVE>();

    /// <summary>
    /// The menu element (for example a dropdown) that was opened last through this navigator.
    /// </summary>
    public VisualElement LastOpenedMenu;

    public NavigatorVE()
    {
        RegisterElementFocusEvents();
    }

    /// <summary>
    /// Builds a navigator over the given elements, with the element filter, click-on-move and
    /// wrap-back settings set at once.
    /// </summary>
    public NavigatorVE(FocusableVE[] elements, string elementFilter, bool clickOnMove, bool wrapBack)
    {
        if (elements != null)
        {
            Elements.AddRange(elements);
        }
        _elementFilter = elementFilter;
        _clickOnMove = clickOnMove;
        _wrapBack = wrapBack;
        RegisterElementFocusEvents();
    }

    /// <summary>
    /// Hooks the attach and detach handlers, for a navigator built in code rather than from UXML.
    /// </summary>
    public void SetupEvents()
    {
        RegisterCallback<AttachToPanelEvent>(OnAttach);
        RegisterCallback<DetachFromPanelEvent>(OnDetach);
    }

    /// <summary>
    /// Makes a pointer press on the navigator make it the active navigator.
    /// </summary>
    public void SetupMouseEvents()
    {
        RegisterCallback<PointerDownEvent>(evt => Enable());
    }

    /// <summary>
    /// Remembers the menu element that was opened last, so navigation can return to it.
    /// </summary>
    public void SaveLastOpenedMenuData(VisualElement menu)
    {
        LastOpenedMenu = menu;
    }
}
