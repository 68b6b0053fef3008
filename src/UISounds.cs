using FMODUnity;

/// <summary>
/// The menu sound events, set up by the audio settings.
/// </summary>
public static class UISounds
{
    public static EventReference OnOpenMenu;
    public static EventReference OnCloseTab;
    public static EventReference OnTabClosed;
    public static EventReference LvlUnlocked;
    public static EventReference JoinButton;
    public static EventReference RefreshButton;
    public static EventReference JoinWithCodeButton;
    public static EventReference BlockedListButton;
}
