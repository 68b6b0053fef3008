/// <summary>
/// What kind of input board a device is.
/// </summary>
public static class BoardUtility
{
    public static bool IsGamepadDevice(GameInputDevices device)
    {
        return device == GameInputDevices.Xbox || device == GameInputDevices.PlayStation || device == GameInputDevices.Switch;
    }
}
