using UnityEngine;
using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseInvertProcessorVec2 : InputProcessor<Vector2> {
}
