/// <summary>
/// The game's input seen from the menus: which screen holds the input while it is open, and the
/// named buttons of the engine's input.
/// </summary>
public static class GameInput
{
    /// <summary>
    /// The screen that has taken the input from the game; none while the game has it.
    /// </summary>
    public static MenuScreen overrideControl;

    public static bool GetButtonDown(string buttonName)
    {
        return UnityEngine.Input.GetButtonDown(buttonName);
    }
}
