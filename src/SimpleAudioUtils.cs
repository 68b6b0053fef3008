/*
 * ValidateStudioEventEmitter takes an FMOD StudioEventEmitter by ref, so it can reassign the
 * caller's variable.
 */
using System.Runtime.CompilerServices;
using FMODUnity;
using UnityEngine;

public static class SimpleAudioUtils
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ValidateStudioEventEmitter(ref StudioEventEmitter emitter)
    {
    }
}
