using System;

/// <summary>
/// Repeating callbacks that can be cancelled by their handle, run by the RepeatEventScheduler.
/// </summary>
public static class CallbackScheduler
{
    /// <summary>
    /// Runs the callback every interval seconds, the first time at once when callFirst is set and
    /// after one interval otherwise.
    /// </summary>
    public static RepeatEventScheduler.RepeatEventHandle ScheduleRepeat(Action callback, float interval, bool callFirst = true)
    {
        return RepeatEventScheduler.RegisterEvent(interval, callback, callFirst ? 0f : interval);
    }

    public static void Cancel(RepeatEventScheduler.RepeatEventHandle handle)
    {
        RepeatEventScheduler.UnregisterEvent(handle);
    }
}
