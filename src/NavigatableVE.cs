using UnityEngine;

/// <summary>
/// An element a NavigatorVE can move into, focus and check for focus; CustomMove enters from the
/// start unless enterFromEnd is set.
/// </summary>
public interface NavigatableVE
{
    void CustomMove(Vector2Int dir, NavigatorVE nav, bool enterFromEnd = false);

    void OnGainedFocus(NavigatorVE nav);

    bool IsValidElementToFocus(NavigatorVE nav);
}
