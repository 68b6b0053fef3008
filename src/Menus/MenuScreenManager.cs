using System;
using System.Collections.Generic;

/// <summary>
/// The menu screens: the one registered for each navigation target, the stack of screens open,
/// and the move to the stage load.
/// </summary>
public static class MenuScreenManager
{
    private static readonly Dictionary<NavType, MenuScreen> screens = new Dictionary<NavType, MenuScreen>();
    private static readonly List<MenuScreen> stack = new List<MenuScreen>();

    public static IReadOnlyList<MenuScreen> Stack => stack;


    public static void Register(NavType type, MenuScreen screen) => screens[type] = screen;

    /// <summary>
    /// The targets navigated to and not yet left, in order.
    /// </summary>
    public static TransitionUIController TransitionUIController { get; } = new TransitionUIController();

    /// <summary>
    /// The screen registered for the target; else the loaded screen of the target's type, which is
    /// then kept for it and initialized.
    /// </summary>
    public static MenuScreen GetMenuScreenByNavType(NavType type)
    {
        if (screens.TryGetValue(type, out MenuScreen screen) && screen != null)
            return screen;

        string typeName = ScreenTypeName(type);
        foreach (MenuScreen loaded in UnityEngine.Object.FindObjectsOfType<MenuScreen>(true))
        {
            if (loaded.GetType().Name == typeName)
            {
                screens[type] = loaded;
                loaded.Initialize();
                return loaded;
            }
        }

        return null;
    }

    private static string ScreenTypeName(NavType type)
    {
        switch (type)
        {
            case NavType.Mainmenu:
                return nameof(MainMenu);
            case NavType.MatchmakingMain:
            case NavType.MatchmakingHost:
            case NavType.MatchmakingJoin:
                return nameof(MatchMakingMenu);
            default:
                return type.ToString();
        }
    }

    /// <summary>
    /// Opens the screen on top of the stack, or closes it when it is open.
    /// </summary>
    public static void ToggleMenuScreenInStack(MenuScreen screen)
    {
        if (screen == null)
            return;

        if (stack.Remove(screen))
        {
            screen.OnExit(true);
            screen.SetVisibility(false);
            screen.currentState = MenuState.Hidden;
        }
        else
        {
            stack.Add(screen);
            screen.OnEnter();
            screen.SetVisibility(true);
            screen.currentState = MenuState.Visible;
        }
    }

    /// <summary>
    /// Leaves the menus for the stage load, which is MatchMakingMenu.LaunchHub (connect, then load the
    /// hub map). Nothing in the project runs a ready check, so registerForReadyCheck changes nothing.
    /// </summary>
    public static void TransitionToStageLoad(bool registerForReadyCheck = true)
    {
        MatchMakingMenu.LaunchHub();
    }
}
