using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Delayed calls as coroutines: the static routines are started by the caller, the rest run on
/// one hidden runner object (Current) that survives scene loads.
/// </summary>
public class CoroutineHelper : MonoBehaviour
{
    private static CoroutineHelper _current;

    /// <summary>
    /// The runner, created on first use.
    /// </summary>
    public static CoroutineHelper Current
    {
        get
        {
            if (_current == null)
            {
                GameObject go = new GameObject("CoroutineHelper");
                DontDestroyOnLoad(go);
                _current = go.AddComponent<CoroutineHelper>();
            }
            return _current;
        }
    }

    public Coroutine RunCoroutine(IEnumerator routine)
    {
        return StartCoroutine(routine);
    }

    public void Stop(Coroutine routine)
    {
        if (routine != null)
        {
            StopCoroutine(routine);
        }
    }

    /// <summary>
    /// Waits the given seconds, then calls the action.
    /// </summary>
    public static IEnumerator RunAfterDelay(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action?.Invoke();
    }

    /// <summary>
    /// Waits the given number of frames (none: the next frame), then calls the action.
    /// </summary>
    public static IEnumerator DoAfterFramesCo(int frames, Action action)
    {
        yield return null;
        for (int i = 1; i < frames; i++)
        {
            yield return null;
        }
        action?.Invoke();
    }

    /// <summary>
    /// Calls the action after the given number of frames, on the runner.
    /// </summary>
    public static void DelayedForFrames(Action action, int frames)
    {
        Current.RunCoroutine(DoAfterFramesCo(frames, action));
    }
}
