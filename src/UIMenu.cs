using SYSALIN.Network;

/// <summary>
/// The in-game menu's notices: the exit-game screen opening and closing.
/// </summary>
public static class UIMenu
{
    public static readonly Channel OnExitGameEntered = new Channel();

    public static readonly Channel OnExitGameExited = new Channel();
}
