using System;

/// <summary>
/// RepeatEventScheduler's events made from settings: interval, first delay and a name, as a
/// scene's routine runner creates them.
/// </summary>
public partial class RepeatEventScheduler
{
  /// <summary>
  /// How a repeating event runs: every Interval seconds, the first time after InitialDelay, or
  /// only once when Repeat is not set.
  /// </summary>
  public class RepeatEventSettings
  {
    public readonly float Interval;
    public readonly float InitialDelay;
    public readonly string Name;
    public readonly bool RunAtOnce;
    public readonly bool Repeat;

    public RepeatEventSettings(float interval, float initialDelay, string name, bool runAtOnce, bool repeat)
    {
      Interval = interval;
      InitialDelay = initialDelay;
      Name = name;
      RunAtOnce = runAtOnce;
      Repeat = repeat;
    }
  }

  /// <summary>
  /// Registers the event when start is set; otherwise the handle is made and registered by the
  /// caller later (RegisterHandle).
  /// </summary>
  public RepeatEventHandle CreateEvent(RepeatEventSettings settings, Action function, bool start)
  {
    RepeatEventHandle handle = null;
    Action call = function;
    if (!settings.Repeat)
    {
      call = () =>
      {
        UnregisterEvent(handle);
        function();
      };
    }

    handle = new RepeatEventHandle
    {
      NextExecutionTime = UnityEngine.Time.time + (settings.RunAtOnce ? 0f : settings.InitialDelay),
      ExecutionInterval = settings.Interval,
      IsAlive = () => true,
      Function = call
    };
    if (start)
    {
      RegisterHandle(handle);
    }
    return handle;
  }

  public static void RegisterHandle(RepeatEventHandle handle)
  {
    if (handle != null && !ToInvokeEvents.Contains(handle))
    {
      ToInvokeEvents.Add(handle);
    }
  }
}
