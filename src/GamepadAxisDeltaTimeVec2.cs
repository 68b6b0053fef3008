/*
 * Vector2 form of the float processor. It is registered before scene load and multiplies both axes
 * by 60 × Time.deltaTime, so (1, 0.5) at 30 fps (delta 1/30) becomes (2, 1).
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;

public class GamepadAxisDeltaTimeVec2 : InputProcessor<Vector2>
{
    public const int MULTIPLIER = 60;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize() => InputSystem.RegisterProcessor<GamepadAxisDeltaTimeVec2>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Vector2 Process(Vector2 value, InputControl control) =>
        value * MULTIPLIER * Time.deltaTime;
}
