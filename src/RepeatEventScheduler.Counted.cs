using System;

/// <summary>
/// RepeatEventScheduler's named, counted events (seconds).
/// </summary>
public partial class RepeatEventScheduler
{
  /// <summary>
  /// Calls function every interval seconds, the first time after delay plus one interval, count
  /// times (0: until removed). The name labels the event.
  /// </summary>
  public RepeatEventHandle AddRepeatEvent(string name, float interval, int count, Action function, float delay)
  {
    RepeatEventHandle handle = null;
    handle = RegisterEvent(interval, () => !handle.canceled, () =>
    {
      handle.executionIndex++;
      if (count > 0 && handle.executionIndex >= count)
      {
        handle.canceled = true;
      }
      function();
    }, delay + interval);
    handle.executionCount = count;
    return handle;
  }

  /// <summary>
  /// Takes the event off the scheduler; a null handle is ignored.
  /// </summary>
  public void RemoveEvent(RepeatEventHandle handle) => UnregisterEvent(handle);
}
