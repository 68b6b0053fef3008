using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, by map: the general UI keys and the in-game HUD keys.
/// </summary>
public static partial class CGInput
{
    private static GameControls _controls;

    /// <summary>
    /// Made on first use and kept.
    /// </summary>
    public static GameControls Controls => _controls ??= new GameControls();

    /// <summary>
    /// The input action maps the HUD listens to.
    /// </summary>
    public class GameControls
    {
        public readonly GeneralUIActions GeneralUI = new GeneralUIActions();
        public readonly InGameHudActions InGameHud = new InGameHudActions();

        public class GeneralUIActions
        {
            public readonly InputActionMap map = new InputActionMap("GeneralUI");

            /// <summary>
            /// Shows or hides the whole HUD.
            /// </summary>
            public InputAction ToggleUI => map.FindAction("ToggleUI") ?? map.AddAction("ToggleUI");
        }

        public class InGameHudActions
        {
            public readonly InputActionMap map = new InputActionMap("InGameHud");

            /// <summary>
            /// Held to show the extended HUD info (key binds and the like).
            /// </summary>
            public InputAction ShowExtendedInfo => map.FindAction("ShowExtendedInfo") ?? map.AddAction("ShowExtendedInfo");
        }
    }
}
