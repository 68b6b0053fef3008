using System;

/// <summary>
/// The loading screen: whether it shows, and for what.
/// </summary>
public static class LoadingScreenManager
{
    public enum LoadingType
    {
        MainMenu
    }

    public static bool IsShown { get; private set; }

    public static LoadingType Type { get; private set; }

    public static event Action<bool, LoadingType> OnToggled;

    public static void ToggleLoadingScreen(bool show, LoadingType type)
    {
        IsShown = show;
        Type = type;
        OnToggled?.Invoke(show, type);
    }
}
