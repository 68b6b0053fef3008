using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour itself, on one hidden runner object, and
/// builds the small waiting coroutines that the UI and the scenarios use.
/// </summary>
public partial class CoroutineHelper : MonoBehaviour
{
    private static CoroutineHelper _current;

    /// <summary>
    /// The runner, made on first use and kept across scene loads.
    /// </summary>
    public static CoroutineHelper Current
    {
        get
        {
            if (_current == null)
            {
                var runner = new GameObject(nameof(CoroutineHelper));
                DontDestroyOnLoad(runner);
                _current = runner.AddComponent<CoroutineHelper>();
            }
            return _current;
        }
    }

    public Coroutine RunCoroutine(IEnumerator routine) => StartCoroutine(routine);

    /// <summary>
    /// Runs the action once the seconds have passed.
    /// </summary>
    public Coroutine WaitForSeconds(float seconds, Action action) => StartCoroutine(WaitThenRun(seconds, action));

    private static IEnumerator WaitThenRun(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action?.Invoke();
    }

    /// <summary>
    /// Starts the coroutine on the runner, as RunCoroutine.
    /// </summary>
    public Coroutine InvokeAction(IEnumerator routine) => RunCoroutine(routine);

    public void Stop(Coroutine coroutine)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    /// <summary>
    /// Starts the coroutine that make builds and does not wait for it.
    /// </summary>
    public static void FireAndForget(Func<IEnumerator> make) => Current.RunCoroutine(make());

    /// <summary>
    /// Calls action once the given number of frames has passed.
    /// </summary>
    public static void DelayedForFrames(Action action, int frames) => Current.RunCoroutine(DoAfterFramesCo(frames, action));

    public static IEnumerator DoAfterFramesCo(int frames, Action action)
    {
        for (int i = 0; i < frames; i++)
        {
            yield return null;
        }
        action?.Invoke();
    }

    /// <summary>
    /// Calls action after the given seconds.
    /// </summary>
    public static IEnumerator DoAfter(float seconds, Action action) => RunAfterDelay(action, seconds);

    /// <summary>
    /// Asks the attempt once a frame until it answers true.
    /// </summary>
    public static IEnumerator TryUntil(Func<bool> attempt)
    {
        while (attempt != null && !attempt())
        {
            yield return null;
        }
    }

    public static IEnumerator RunAfterDelay(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action?.Invoke();
    }

    /// <summary>
    /// Waits delayMilliseconds; calls onCancelled as soon as cancelWhen turns true on the way,
    /// otherwise onElapsed at the end.
    /// </summary>
    public static IEnumerator Pause(Action onElapsed, Action onCancelled, Func<bool> cancelWhen, int delayMilliseconds)
    {
        float end = Time.unscaledTime + delayMilliseconds / 1000f;
        while (Time.unscaledTime < end)
        {
            if (cancelWhen != null && cancelWhen())
            {
                onCancelled?.Invoke();
                yield break;
            }
            yield return null;
        }
        if (cancelWhen != null && cancelWhen())
        {
            onCancelled?.Invoke();
            yield break;
        }
        onElapsed?.Invoke();
    }
}
