namespace SYSALIN.Game.Skills.Talents
{
    /// <summary>
    /// The kind of input device a control binding belongs to.
    /// </summary>
    public enum BindingDeviceType
    {
        KeyboardMouse = 0,
        Gamepad = 1,
    }
}
