using UnityEngine.InputSystem;

public partial class PlayerSettingsMouseInvertProcessor : InputProcessor<float> {
}
