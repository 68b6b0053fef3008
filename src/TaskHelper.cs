using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Runs actions later unless their token is cancelled first (the owner was destroyed).
/// </summary>
public static class TaskHelper
{
    /// <summary>Milliseconds between checks of a condition.</summary>
    public const int POLL_INTERVAL_MS = 100;

    /// <summary>Runs <paramref name="action"/> on the next check unless the token is cancelled by then.</summary>
    public static async void ScheduleDestroyIfCancelled(Action action, CancellationToken token)
    {
        try
        {
            await Task.Delay(POLL_INTERVAL_MS, token);
        }
        catch (OperationCanceledException)
        {
            return;
        }
        if (!token.IsCancellationRequested)
        {
            action();
        }
    }

    /// <summary>Waits until <paramref name="condition"/> holds, then runs <paramref name="action"/>; a cancelled token drops it.</summary>
    public static async void ScheduleDestroyIfCancelled(Func<bool> condition, Action action, CancellationToken token)
    {
        try
        {
            while (!condition())
            {
                await Task.Delay(POLL_INTERVAL_MS, token);
            }
        }
        catch (OperationCanceledException)
        {
            return;
        }
        if (!token.IsCancellationRequested)
        {
            action();
        }
    }
}
