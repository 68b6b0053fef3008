/// <summary>
/// Whether the menus' UI has the input focus (rather than the game world).
/// </summary>
public static class FocusManager
{
    public static bool IsUIFocused = true;
}
