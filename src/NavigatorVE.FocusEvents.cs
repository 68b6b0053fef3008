using System;
using UnityEngine.UIElements;

partial class NavigatorVE
{
    /// <summary>
    /// Raised when an element inside this navigator takes the focus.
    /// </summary>
    public event Action<NavigatorVE> OnElementGainedFocus;

    /// <summary>
    /// Raised when an element inside this navigator loses the focus.
    /// </summary>
    public event Action<NavigatorVE> OnElementLostFocus;

    /// <summary>
    /// The direction of the move that brought the focus here: negative backwards (up), positive
    /// forwards (down), 0 for none. Kept as the mover sets it.
    /// </summary>
    public int movementType;

    /// <summary>
    /// Whether scrolling views inside this navigator may take the focus.
    /// </summary>
    public bool allowScrollFocus = true;

    private void RegisterElementFocusEvents()
    {
        RegisterCallback<FocusInEvent>(evt =>
        {
            if (evt.target != this)
            {
                OnElementGainedFocus?.Invoke(this);
            }
        });
        RegisterCallback<FocusOutEvent>(evt =>
        {
            if (evt.target != this)
            {
                OnElementLostFocus?.Invoke(this);
            }
        });
    }
}
