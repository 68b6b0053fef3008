using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Processors;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class PlayerSettingsGamepadSensitivityProcessor : InputProcessor<float> {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize() => InputSystem.RegisterProcessor<PlayerSettingsGamepadSensitivityProcessor>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override float Process(float value, InputControl control) {
        var sensitivity = (SystemSettingsData.Instance?.controlData.gamepadSensitivityMouseX.value ?? 1f) * 360 *
                          Time.deltaTime;
        return value * sensitivity;
    }
}
