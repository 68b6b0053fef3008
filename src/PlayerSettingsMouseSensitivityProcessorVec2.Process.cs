using UnityEngine;
using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseSensitivityProcessorVec2
{
    /// <summary>
    /// Scales each axis by the player's horizontal and vertical mouse sensitivity.
    /// </summary>
    public override Vector2 Process(Vector2 value, InputControl control)
    {
        var data = SystemSettingsData.Instance?.controlData;
        return new Vector2(value.x * (data?.mouseSensitivityX.value ?? 1f), value.y * (data?.mouseSensitivityY.value ?? 1f));
    }
}
