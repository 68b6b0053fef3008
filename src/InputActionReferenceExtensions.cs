using UnityEngine.InputSystem;

/// <summary>
/// Input actions kept as references, so a caller can remember which action it last answered.
/// </summary>
public static class InputActionReferenceExtensions
{
    public static InputActionReference ActionMapToReference(this InputAction action)
    {
        return action != null ? InputActionReference.Create(action) : null;
    }
}
