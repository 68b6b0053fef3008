using UnityEngine;
using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseSensitivityProcessorVec2 : InputProcessor<Vector2> {
}
