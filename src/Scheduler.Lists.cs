using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Scheduler
{
    /// <summary>
    /// After delayMilliseconds runs each action of <paramref name="onElapsed"/> whose owner still
    /// lives; one delay later runs <paramref name="onStopped"/> likewise, and the event ends.
    /// </summary>
    public RepeatEventScheduler.RepeatEventHandle ScheduleRepeatingEvent(List<(object, Action)> onElapsed, List<(object, Action)> onStopped, int delayMilliseconds)
    {
        float seconds = Mathf.Max(0, delayMilliseconds) / 1000f;
        int runs = 0;
        RepeatEventScheduler.RepeatEventHandle handle = null;
        handle = RepeatEventScheduler.RegisterEvent(seconds, () =>
        {
            runs++;
            RunAll(runs == 1 ? onElapsed : onStopped);
            if (runs >= 2)
            {
                handle.Stop();
            }
        }, seconds);
        return handle;
    }

    private static void RunAll(List<(object owner, Action action)> actions)
    {
        if (actions == null)
        {
            return;
        }
        foreach ((object owner, Action action) in actions)
        {
            if (owner is UnityEngine.Object unityOwner && unityOwner == null)
            {
                continue;
            }
            action?.Invoke();
        }
    }
}
