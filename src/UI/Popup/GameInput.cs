/// <summary>
/// The game's input seen from the menus: which screen holds the input while it is open, and the
/// named buttons of the engine's input.
/// </summary>
public class GameInput
{
    /// <summary>
    /// The input actions of the player's ship controls.
    /// </summary>
    public class ShipInput
    {
        public UnityEngine.InputSystem.InputActionReference Interact;
    }

    private static GameInput _instance;

    /// <summary>
    /// The game's input action set; made on first use, its references set up by the input
    /// bootstrap.
    /// </summary>
    public static GameInput Instance => _instance ??= new GameInput();

    public readonly ShipInput PlayerShipInput = new ShipInput();

    /// <summary>
    /// The screen that has taken the input from the game; none while the game has it.
    /// </summary>
    public static MenuScreen overrideControl;

    public static bool GetButtonDown(string buttonName)
    {
        return UnityEngine.Input.GetButtonDown(buttonName);
    }
}
