using UnityEngine;

/// <summary>
/// Lets an element handle a navigation move in a direction itself, given the navigator.
/// </summary>
public interface MoveOverrideVE
{
    void OverrideNavigationMove(Vector2Int dir, NavigatorVE nav);
}
