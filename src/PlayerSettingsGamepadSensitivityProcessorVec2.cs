/*
 * Scales gamepad look input per axis by the player's X and Y sensitivity settings times 360 times
 * the frame delta. Without a settings instance each sensitivity is 1, so at 60 fps a full
 * deflection of 1 gives 6 per frame.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerSettingsGamepadSensitivityProcessorVec2 : InputProcessor<Vector2>
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize() => InputSystem.RegisterProcessor<PlayerSettingsGamepadSensitivityProcessorVec2>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Vector2 Process(Vector2 value, InputControl control) =>
        value * new Vector2((SystemSettingsData.Instance?.controlData.gamepadSensitivityMouseX.value ?? 1f) * 360 * Time.deltaTime, (SystemSettingsData.Instance?.controlData.gamepadSensitivityMouseY.value ?? 1f) * 360 * Time.deltaTime);
}
