using UnityEngine;

/// <summary>
/// Bounds of the screen the scene is drawn on.
/// </summary>
public static class SceneBounds
{
    /// <summary>
    /// True when the point (in screen pixels) lies on the screen.
    /// </summary>
    public static bool ScreenInside(Vector2 position)
    {
        return position.x >= 0f && position.y >= 0f && position.x <= Screen.width && position.y <= Screen.height;
    }
}
