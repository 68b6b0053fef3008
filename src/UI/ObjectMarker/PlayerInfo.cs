namespace SYSALIN.Game
{
    /// <summary>
    /// A player as the markers name it. The marker views only import this name (as an alias);
    /// they read nothing from it, so it carries no data.
    /// </summary>
    public class PlayerInfo
    {
    }
}
