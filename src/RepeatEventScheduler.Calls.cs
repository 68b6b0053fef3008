using System;
using UnityEngine;

/// <summary>
/// RepeatEventScheduler under the other names its callers use: registering with a run count or
/// a repeat flag, and stopping or asking about an event from its handle.
/// </summary>
public partial class RepeatEventScheduler
{
    /// <summary>
    /// Calls function after delay seconds; with isOnRepeatUntilStopped, again every repeatInterval
    /// seconds until the handle is stopped. Every event runs on the scheduler's one tick, so
    /// isUpdaterEvent changes nothing.
    /// </summary>
    public static RepeatEventHandle Register(Action function, float delay, bool isOnRepeatUntilStopped = false, float repeatInterval = 0f, bool isUpdaterEvent = false)
    {
        return isOnRepeatUntilStopped
            ? RegisterEvent(repeatInterval, function, delay)
            : InvokeHandler(function, delay, false);
    }

    /// <summary>
    /// Calls function every interval seconds, the first time after one interval, count times
    /// (a negative count: until the handle is stopped).
    /// </summary>
    public static RepeatEventHandle Register(float interval, Action function, int count)
    {
        RepeatEventHandle handle = null;
        handle = RegisterEvent(interval, () => !handle.canceled, () =>
        {
            function();
            handle.executionIndex++;
            if (count >= 0 && handle.executionIndex >= count)
            {
                handle.canceled = true;
            }
        }, interval);
        handle.executionCount = count;
        return handle;
    }

    public static void UnScheduleEvent(RepeatEventHandle handle) => handle?.Cancel();

    public static void CancelEvent(RepeatEventHandle handle) => handle?.Cancel();

    public partial class RepeatEventHandle
    {
        /// <summary>
        /// True while the scheduler still runs the event.
        /// </summary>
        public bool IsRunning => !canceled && ToInvokeEvents.Contains(this);

        public bool IsValid => IsRunning;

        /// <summary>
        /// How many times the event has run; set to count again from there, which also restarts
        /// the wait for the next run (so the event's end moves one interval on from now).
        /// </summary>
        public int currentRepeat
        {
            get => executionIndex;
            set
            {
                executionIndex = value;
                NextExecutionTime = Time.time + ExecutionInterval;
            }
        }

        /// <summary>
        /// Seconds until the awaited call (named for the reader) runs next; 0 when it is due or
        /// stopped.
        /// </summary>
        public float RemainingTime(string eventName)
        {
            return IsRunning ? Mathf.Max(0f, NextExecutionTime - Time.time) : 0f;
        }

        /// <summary>
        /// Stops the event for good.
        /// </summary>
        public void Cancel()
        {
            canceled = true;
            Stop();
        }

        public void Unsubscribe() => Cancel();

        public void Unregister() => Cancel();

        public void UnregisterEvent() => Cancel();
    }
}
