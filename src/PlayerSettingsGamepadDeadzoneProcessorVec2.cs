/*
 * Applies the player's gamepad deadzone to each axis of a Vector2 separately. An axis whose
 * magnitude does not exceed the threshold becomes zero, and any other axis is kept unchanged. With
 * no settings instance, the threshold is 0.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerSettingsGamepadDeadzoneProcessorVec2 : InputProcessor<Vector2>
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize() => InputSystem.RegisterProcessor<PlayerSettingsGamepadDeadzoneProcessorVec2>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Vector2 Process(Vector2 value, InputControl control = null)
    {
        var threshold = SystemSettingsData.Instance?.controlData.gamepadDeadzone.value ?? 0f;
        // With threshold 0.2, (-0.15, 0.5) becomes (0, 0.5); a value of exactly 0.2 also becomes
        // 0, since the test is strict.
        return new Vector2(value.x < 0 ? -(-value.x > threshold ? -value.x : 0) : value.x > threshold ? value.x : 0, value.y < 0 ? -(-value.y > threshold ? -value.y : 0) : value.y > threshold ? value.y : 0);
    }
}
