using UnityEngine;

/// <summary>
/// The input the player is using now: the kind of device, whether the game runs on a mobile
/// device, and whether the gamepad is a PlayStation one.
/// </summary>
public static partial class CGInput
{
    public enum InputDevice
    {
        Keyboard,
        Mouse,
        Gamepad,
        Touch
    }

    /// <summary>
    /// The device the player last used.
    /// </summary>
    public static InputDevice ActiveDevice = InputDevice.Keyboard;

    /// <summary>
    /// Whether the connected gamepad is a PlayStation one, so its button names are used.
    /// </summary>
    public static bool PlayStation;

    public static bool IsMobileEnvironment => Application.isMobilePlatform;
}
