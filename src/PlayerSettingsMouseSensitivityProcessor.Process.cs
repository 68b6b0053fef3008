using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseSensitivityProcessor
{
    /// <summary>
    /// Scales the axis by the player's mouse sensitivity.
    /// </summary>
    public override float Process(float value, InputControl control)
    {
        return value * (SystemSettingsData.Instance?.controlData.mouseSensitivityX.value ?? 1f);
    }
}
