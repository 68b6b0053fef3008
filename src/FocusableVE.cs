/*
 * Callbacks an element gets, with the navigator passed in, when it gains or loses focus.
 */
using UnityEngine;

public interface FocusableVE
{
    void OnFocused(NavigatorVE nav);
    void OnUnfocused(NavigatorVE nav);
}
