using SYSALIN.Game;

public partial class DataManager
{
    /// <summary>
    /// The keys bound to debug commands: the debug command table in use.
    /// </summary>
    public static DebugCommandTable Keybinds => DebugCommandTable.Current;
}
