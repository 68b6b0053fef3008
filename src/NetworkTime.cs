using System;

/// <summary>
/// Actions run on the session's clock: the room runs on this machine, so its clock is the
/// scheduler's.
/// </summary>
public static class NetworkTime
{
    public static RepeatEventScheduler.RepeatEventHandle ScheduleActionRepeating(float interval, bool executeImmediately, Action action)
    {
        return RepeatEventScheduler.ScheduleActionRepeating(interval, executeImmediately, action);
    }

    public static void CancelActionRepeating(RepeatEventScheduler.RepeatEventHandle handle)
    {
        RepeatEventScheduler.CancelActionRepeating(handle);
    }
}
