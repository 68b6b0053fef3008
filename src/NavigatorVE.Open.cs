using UnityEngine.UIElements;

public partial class NavigatorVE
{
    private bool _opened;

    /// <summary>
    /// Whether the navigator was opened (a menu it moves in shows) and not closed since.
    /// </summary>
    public bool IsOpen() => _opened;

    public void Open()
    {
        _opened = true;
        Enable();
    }

    public void Close()
    {
        _opened = false;
        DisableNav(this);
    }

    /// <summary>
    /// Focuses the element inside this navigator.
    /// </summary>
    public void SetFocus(VisualElement element)
    {
        if (element != null)
            TryFocusElement(element);
    }
}
