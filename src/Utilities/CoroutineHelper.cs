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

    /// <summary>
    /// Starts the routine on the runner and does not wait for it.
    /// </summary>
    public static void FireAndForget(Func<IEnumerator> routine)
    {
        Current.RunCoroutine(routine());
    }

    /// <summary>
    /// Waits delayMs of real time; calls onCancelled as soon as cancel answers true, else
    /// onElapsed at the end of the wait.
    /// </summary>
    public static IEnumerator Pause(Action onElapsed, Action onCancelled, Func<bool> cancel, int delayMs)
    {
        float end = Time.realtimeSinceStartup + delayMs / 1000f;
        while (Time.realtimeSinceStartup < end)
        {
            if (cancel != null && cancel())
            {
                onCancelled?.Invoke();
                yield break;
            }
            yield return null;
        }
        if (cancel != null && cancel())
        {
            onCancelled?.Invoke();
            yield break;
        }
        onElapsed?.Invoke();
    }
}
