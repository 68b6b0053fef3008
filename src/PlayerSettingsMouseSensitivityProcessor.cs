using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseSensitivityProcessor : InputProcessor<float> {
}
