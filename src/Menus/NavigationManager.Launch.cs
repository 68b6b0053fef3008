using System;

public static partial class NavigationManager
{
    public static NavigationLauncher Get { get; } = new NavigationLauncher();
}

/// <summary>
/// Asks the menus for the panel or the game to open next; whatever opens them listens.
/// </summary>
public class NavigationLauncher
{
    public event Action ConfigQuestPanelRequested;
    public event Action GameLaunchRequested;

    public void LaunchConfigQuestPanel()
    {
        ConfigQuestPanelRequested?.Invoke();
    }

    public void LaunchGame()
    {
        GameLaunchRequested?.Invoke();
    }
}
