/// <summary>
/// The menu screens navigation can go to.
/// </summary>
public enum NavType
{
    TitleMenu,
    MatchmakingHost,
    MatchmakingJoin,
    MatchmakingMain,
    Mainmenu,
    WelcomeMenu
}
