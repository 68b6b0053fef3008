using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Processors;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class PlayerSettingsGamepadInvertLookProcessor : InputProcessor<float> {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize() => InputSystem.RegisterProcessor<PlayerSettingsGamepadInvertLookProcessor>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override float Process(float value, InputControl control) {
        var sensitivity = SystemSettingsData.Instance?.controlData.invertGamepad.value ?? false;
        return sensitivity? -value : value;
    }
}
