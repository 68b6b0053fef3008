/*
 * Registers, before the first scene loads, an input processor that scales an axis by 60 times the
 * frame's delta time, so at 60 fps (delta about 1/60) a value passes through roughly unchanged.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;

public class GamepadAxisDeltaTime : InputProcessor<float>
{
    public const int MULTIPLIER = 60;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize() => InputSystem.RegisterProcessor<GamepadAxisDeltaTime>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override float Process(float value, InputControl control) =>
        value * MULTIPLIER * Time.deltaTime;
}
