using UnityEngine;
using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseInvertProcessorVec2
{
    /// <summary>
    /// Flips the vertical axis when the player has turned on mouse inversion.
    /// </summary>
    public override Vector2 Process(Vector2 value, InputControl control)
    {
        var invert = SystemSettingsData.Instance?.controlData.invertMouse.value ?? false;
        return invert ? new Vector2(value.x, -value.y) : value;
    }
}
