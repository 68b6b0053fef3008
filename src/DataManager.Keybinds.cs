using SYSALIN.Client.Player.Input;

public partial class DataManager
{
    /// <summary>
    /// The keys bound to debug commands.
    /// </summary>
    public static readonly DebugKeybinds Keybinds = new DebugKeybinds();
}
