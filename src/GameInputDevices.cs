/// <summary>
/// The kinds of device the player can play with. The order matters: a device's value minus one
/// is the version of the key hint icons drawn for it.
/// </summary>
public enum GameInputDevices
{
    Undefined = 0,
    Keyboard = 1,
    Mouse = 2,
    Xbox = 3,
    PlayStation = 4,
    Switch = 5,
    VirtualJoystick = 6,
    All = 7
}
