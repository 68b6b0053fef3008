using System;
using UnityEngine;

/// <summary>
/// RepeatEventScheduler's counted events (delays in milliseconds, a number of runs, cancelled
/// from their handle) and the lookups for the scheduler that may not exist yet.
/// </summary>
public partial class RepeatEventScheduler
{
    /// <summary>
    /// Whether a scheduler has been made; asking does not make one.
    /// </summary>
    public static bool HasInstance => _instance != null;

    public static RepeatEventScheduler instance => Instance;

    public static void Cancel(RepeatEventHandle handle) => UnregisterEvent(handle);

    public void RemoveRepeatingEvent(RepeatEventHandle handle) => UnregisterEvent(handle);

    /// <summary>
    /// Calls function after delayMs milliseconds and then every intervalMs milliseconds, counting
    /// the runs from executionIndex: it stops after executionCount runs (0: until cancelled), or
    /// never while the handle is set repeating, and at once when the handle is cancelled.
    /// </summary>
    public RepeatEventHandle AddRepeatingEvent(float delayMs, float intervalMs, Action function, int executionIndex, int executionCount)
    {
        RepeatEventHandle handle = null;
        handle = RegisterEvent(intervalMs / 1000f, () => !handle.canceled, () =>
        {
            function();
            handle.executionIndex++;
            if (!handle.repeating && handle.executionCount > 0 && handle.executionIndex >= handle.executionCount)
            {
                handle.canceled = true;
            }
        }, delayMs / 1000f);
        handle.executionIndex = executionIndex;
        handle.executionCount = executionCount;
        return handle;
    }

    /// <summary>
    /// Calls action every interval seconds, the first time at once when executeImmediately is
    /// set, else after one interval, until the handle is cancelled.
    /// </summary>
    public static RepeatEventHandle ScheduleActionRepeating(float interval, bool executeImmediately, Action action)
    {
        return RegisterEvent(interval, action, executeImmediately ? 0f : interval);
    }

    public static void CancelActionRepeating(RepeatEventHandle handle) => UnregisterEvent(handle);

    /// <summary>
    /// Calls action once, after delay seconds.
    /// </summary>
    public static RepeatEventHandle ScheduleEvent(float delay, Action action)
    {
        return InvokeHandler(action, delay, false);
    }

    /// <summary>
    /// Checks the condition every interval seconds for at most timeout seconds, the first check
    /// at once when forceDoNow is set; the first time it holds, calls action and stops.
    /// </summary>
    public static RepeatEventHandle DoUntil(Func<bool> condition, Action action, float timeout, float interval, bool forceDoNow = false)
    {
        float giveUpAt = Time.time + timeout;
        bool done = false;
        return RegisterEvent(interval, () => !done && Time.time <= giveUpAt, () =>
        {
            if (condition())
            {
                done = true;
                action();
            }
        }, forceDoNow ? 0f : interval);
    }

    public partial class RepeatEventHandle
    {
        /// <summary>
        /// What the handle runs.
        /// </summary>
        public Action RepeatEvent => Function;

        /// <summary>
        /// Set to stop the event; the scheduler drops it on its next tick.
        /// </summary>
        public bool canceled;

        /// <summary>
        /// Set to keep the event running past its number of runs.
        /// </summary>
        public bool repeating;

        public int executionIndex;
        public int executionCount;

        /// <summary>
        /// Seconds between two runs.
        /// </summary>
        public float DelayTimerTicks
        {
            get => ExecutionInterval;
            set => ExecutionInterval = value;
        }

        /// <summary>
        /// Adds a call made on every run.
        /// </summary>
        public void SubscribeRunning(Action function)
        {
            Function += function;
        }

        /// <summary>
        /// Takes the handle off the scheduler; false when it was not on it.
        /// </summary>
        public bool TryReturn()
        {
            bool registered = ToInvokeEvents.Contains(this);
            Stop();
            return registered;
        }
    }
}
