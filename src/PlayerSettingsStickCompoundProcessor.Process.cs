using UnityEngine;
using UnityEngine.InputSystem;

public partial class PlayerSettingsStickCompoundProcessor
{
    /// <summary>
    /// Applies the gamepad dead zone, then the sensitivity of the chosen axis (when
    /// SensitivityApplyDefault is on), and keeps the result within plus or minus max.
    /// </summary>
    public override float Process(float value, InputControl control)
    {
        var data = SystemSettingsData.Instance?.controlData;
        var deadzone = data?.gamepadDeadzone.value ?? 0f;
        if (Mathf.Abs(value) < deadzone)
        {
            return 0f;
        }
        if (SensitivityApplyDefault)
        {
            value *= Axis == Axes.X ? data?.gamepadSensitivityMouseX.value ?? 1f : data?.gamepadSensitivityMouseY.value ?? 1f;
        }
        return Mathf.Clamp(value, -max, max);
    }
}
