using System.Threading.Tasks;

/// <summary>
/// Navigation between the menu screens registered in MenuScreenManager.
/// </summary>
public static partial class NavigationManager
{
    /// <summary>
    /// Shows or hides the target's screen (for MatchmakingJoin, the join panel that MatchMakingMenu
    /// holds; showing the host or the join panel leaves the other); false when no screen is
    /// registered for it, or when it would not leave and force is off.
    /// </summary>
    public static Task<bool> NavigateTask(NavType target, bool show, bool force = false)
    {
        MenuScreen screen = MenuScreenManager.GetMenuScreenByNavType(target);
        if (screen == null)
            return Task.FromResult(false);

        if (show)
        {
            if (target == NavType.MatchmakingHost || target == NavType.MatchmakingJoin)
                NavigateTask(target == NavType.MatchmakingHost ? NavType.MatchmakingJoin : NavType.MatchmakingHost, false, true);
            screen.Initialize();
            screen.OnEnter();
            SetVisibility(target, screen, true);
            screen.currentState = MenuState.Visible;
            MenuScreenManager.TransitionUIController.Entered(target);
            return Task.FromResult(true);
        }

        if (!screen.OnExit(force) && !force)
            return Task.FromResult(false);

        SetVisibility(target, screen, false);
        screen.currentState = MenuState.Hidden;
        MenuScreenManager.TransitionUIController.Left(target);
        return Task.FromResult(true);
    }

    private static void SetVisibility(NavType target, MenuScreen screen, bool visible)
    {
        if (target == NavType.MatchmakingJoin)
        {
            // The join panel is told when it is shown (it refreshes) or hidden.
            var joinPanel = ((MatchMakingMenu)screen)._matchMakingJoinPanel;
            joinPanel.joinPanel.SetVisible(visible);
            joinPanel.OnActiveChanged(visible);
        }
        else
            screen.SetVisibility(visible);
    }

    /// <summary>
    /// Leaves the last target navigated to; false when there is none or it would not leave.
    /// </summary>
    public static bool TryNavigateBack()
    {
        NavType? last = MenuScreenManager.TransitionUIController.Last;
        return last.HasValue && NavigateTask(last.Value, false).Result;
    }
}
