using System;

/// <summary>
/// Runs actions later on the main thread.
/// </summary>
public static class Async
{
    /// <summary>
    /// Runs the action after the milliseconds; 0 runs it on the next frame.
    /// </summary>
    public static void Timeout(Action action, int milliseconds)
    {
        if (milliseconds <= 0)
            CoroutineHelper.DelayedForFrames(action, 1);
        else
            CoroutineHelper.Current.WaitForSeconds(milliseconds / 1000f, action);
    }

    /// <summary>
    /// Runs the action after the seconds; 0 runs it on the next frame.
    /// </summary>
    public static void Timeout(Action action, float seconds)
    {
        if (seconds <= 0f)
            CoroutineHelper.DelayedForFrames(action, 1);
        else
            CoroutineHelper.Current.WaitForSeconds(seconds, action);
    }
}
