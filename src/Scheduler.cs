using System;
using UnityEngine;

/// <summary>
/// Timed and repeating callbacks owned by a component or object, run by the RepeatEventScheduler
/// and dropped once the owner is gone.
/// </summary>
public partial class Scheduler
{
    private static Scheduler _instance;

    public static Scheduler Instance => _instance ??= new Scheduler();

    /// <summary>
    /// A repeating event every interval seconds for as long as the owner lives; it does not run
    /// until RunEvent is called.
    /// </summary>
    public static RepeatEventScheduler.RepeatEventHandle CreateEvent(MonoBehaviour owner, float interval)
    {
        return new RepeatEventScheduler.RepeatEventHandle
        {
            ExecutionInterval = interval,
            IsAlive = () => owner != null,
            Function = () => { }
        };
    }

    /// <summary>
    /// Starts the event: its first call comes one interval from now.
    /// </summary>
    public static void RunEvent(RepeatEventScheduler.RepeatEventHandle handle)
    {
        if (handle == null)
        {
            return;
        }

        handle.NextExecutionTime = Time.time + handle.ExecutionInterval;
        RepeatEventScheduler.RegisterHandle(handle);
    }

    /// <summary>
    /// Runs the task once after the delay, unless the owner is gone by then.
    /// </summary>
    public static RepeatEventScheduler.RepeatEventHandle TaskTimed(GameObject owner, float delay, Action task)
    {
        bool done = false;
        return RepeatEventScheduler.RegisterEvent(delay, () => !done && owner != null, () =>
        {
            done = true;
            task();
        }, delay);
    }

    /// <summary>
    /// Runs the function every delayMilliseconds, the first time after that delay.
    /// </summary>
    public RepeatEventScheduler.RepeatEventHandle ScheduleRepeatingEvent(string name, Action function, int delayMilliseconds)
    {
        float seconds = Mathf.Max(0, delayMilliseconds) / 1000f;
        return RepeatEventScheduler.RegisterEvent(seconds, function, seconds);
    }
}

/// <summary>
/// Adds callbacks to scheduler events.
/// </summary>
public static class RepeatEventHandleExtensions
{
    /// <summary>
    /// Adds the callback to what the event runs on each tick.
    /// </summary>
    public static void SubscribeRunning(this RepeatEventScheduler.RepeatEventHandle handle, Action callback)
    {
        handle.Function += callback;
    }
}
