using System;

/// <summary>
/// Whether the wheel menu is open, for the HUD parts that hide while it is.
/// </summary>
public static class WheelMenuDisplay
{
    public static bool IsOpen { get; private set; }

    public static event Action<bool> VisibilityChanged;

    public static void SetOpen(bool open)
    {
        if (IsOpen == open)
            return;

        IsOpen = open;
        VisibilityChanged?.Invoke(open);
    }
}
