using System;

/// <summary>
/// The displays the game can show on; DisplaysUpdated tells the menus when they change.
/// </summary>
public static class DisplayResolutions
{
    public static event Action DisplaysUpdated;

    public static void NotifyDisplaysUpdated()
    {
        DisplaysUpdated?.Invoke();
    }
}
