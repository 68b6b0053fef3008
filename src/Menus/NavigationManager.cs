using System.Threading.Tasks;

/// <summary>
/// Navigation between the menu screens registered in MenuScreenManager.
/// </summary>
public static partial class NavigationManager
{
    /// <summary>
    /// Shows or hides the target's screen; false when no screen is registered for it, or when it
    /// would not leave and force is off.
    /// </summary>
    public static Task<bool> NavigateTask(NavType target, bool show, bool force = false)
    {
        MenuScreen screen = MenuScreenManager.GetMenuScreenByNavType(target);
        if (screen == null)
            return Task.FromResult(false);

        if (show)
        {
            screen.OnEnter();
            screen.SetVisibility(true);
            screen.currentState = MenuState.Visible;
            return Task.FromResult(true);
        }

        if (!screen.OnExit(force) && !force)
            return Task.FromResult(false);

        screen.SetVisibility(false);
        screen.currentState = MenuState.Hidden;
        return Task.FromResult(true);
    }
}
