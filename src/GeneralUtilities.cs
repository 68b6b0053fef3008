using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small helpers shared by the UI scripts.
/// </summary>
public static class GeneralUtilities
{
    /// <summary>
    /// Calls action with value on the next frame, on a coroutine of host.
    /// </summary>
    public static Coroutine WaitOneFrame<T>(MonoBehaviour host, Action<T> action, T value)
    {
        return host.StartCoroutine(WaitOneFrameRoutine(action, value));
    }

    private static IEnumerator WaitOneFrameRoutine<T>(Action<T> action, T value)
    {
        yield return null;
        action?.Invoke(value);
    }
}
