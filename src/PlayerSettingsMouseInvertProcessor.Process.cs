using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseInvertProcessor
{
    /// <summary>
    /// Flips the axis when the player has turned on mouse inversion.
    /// </summary>
    public override float Process(float value, InputControl control)
    {
        var invert = SystemSettingsData.Instance?.controlData.invertMouse.value ?? false;
        return invert ? -value : value;
    }
}
