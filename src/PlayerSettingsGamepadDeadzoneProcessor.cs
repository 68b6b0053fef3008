using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class PlayerSettingsGamepadDeadzoneProcessor : InputProcessor<float> {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize() => InputSystem.RegisterProcessor<PlayerSettingsGamepadDeadzoneProcessor>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override float Process(float value, InputControl control = null) {
        var threshold = SystemSettingsData.Instance?
            .controlData
            .gamepadDeadzone
            .value ?? 0f;

        var sign = Mathf.Sign(value);
        var abs = Mathf.Abs(value);

        if (abs < threshold)
            return 0;

        return abs * sign;
    }
}
