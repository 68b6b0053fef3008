using System;
using System.Collections.Generic;

using Sirenix.OdinInspector;
using Sirenix.Serialization;

using Unity.Profiling;

using UnityEngine;


/// <summary>
/// Runs registered callbacks on a fixed timestep; the list is static, so every scheduler instance
/// in a scene ticks the same events.
/// </summary>
public partial class RepeatEventScheduler : MonoBehaviour
{
  public static readonly List<RepeatEventHandle> ToInvokeEvents = new();

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void OnApplicationQuit()
  {
    // The static list outlives scenes and play sessions, so it is emptied here to stop stale
    // handles carrying into the next run.
    ToInvokeEvents.Clear();
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static RepeatEventHandle RegisterEvent(float interval, GameObject owner, Action function, float initialDelay = 0.0f)
  {
    var t = RegisterEvent(interval, function, initialDelay);
    t.IsAlive = () => owner && owner.activeInHierarchy;
    return t;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static RepeatEventHandle RegisterEvent(float interval, Action function, float initialDelay = 0.0f)
  {
    return RegisterEvent(interval, () => true, function, initialDelay);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static RepeatEventHandle RegisterEvent(float interval, Func<bool> isAlive, Action function, float initialDelay = 0.0f)
  {
    var currentTime = Time.time;
    var t = new RepeatEventHandle
    {
      NextExecutionTime = currentTime + initialDelay,
      ExecutionInterval = interval,
      IsAlive = isAlive,
      Function = function
    };
    ToInvokeEvents.Add(t);
    return t;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static void UnregisterEvent(RepeatEventHandle handle)
  {
    if (handle is null) return;
    ToInvokeEvents.Remove(handle);
  }

  /// <summary>
  /// Runs the function once after the delay, or every delay seconds when repeat is set, until
  /// the handle is stopped.
  /// </summary>
  public static RepeatEventHandle InvokeHandler(Action function, float delay, bool repeat)
  {
    bool done = false;
    return RegisterEvent(delay, () => !done, () =>
    {
      function();
      if (!repeat)
        done = true;
    }, delay);
  }

  /*
  FUNCTIONS
  */

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void FixedUpdate()
  {
    // Reads Time.time, not fixedTime, so calls line up with frame time.
    var currentTime = Time.time;
    var handlesToRemove = new List<RepeatEventHandle>();
    var snapshot = new List<RepeatEventHandle>(ToInvokeEvents);
    for (int i = 0; i < snapshot.Count; ++i)
    {
      var eventHandle = snapshot[i];
      // Handles unregistered by an earlier callback in this tick are skipped.
      if (!ToInvokeEvents.Contains(eventHandle)) continue;
      // Dead handles are only collected here and removed after the loop, so the snapshot is not
      // disturbed while iterating.
      if (!eventHandle.IsAlive())
      {
        handlesToRemove.Add(eventHandle);
        continue;
      }
      if (eventHandle.NextExecutionTime > currentTime) continue;
      eventHandle.Function();
      // The next time is counted from now rather than from the due time, so late calls drift and
      // never catch up in a burst.
      eventHandle.NextExecutionTime = currentTime + eventHandle.ExecutionInterval;
    }
    // Removes by handle so entries shifted by callbacks during the loop are not hit.
    for (int i = handlesToRemove.Count - 1; i >= 0; --i)
    {
      var handleToRemove = handlesToRemove[i];
      ToInvokeEvents.Remove(handleToRemove);
    }
  }

  public partial class RepeatEventHandle
  {
    public float NextExecutionTime;
    public float ExecutionInterval;
    public Func<bool> IsAlive;
    public Action Function;

    /// <summary>
    /// The scheduler stops calling this handle.
    /// </summary>
    public void Stop()
    {
      RepeatEventScheduler.UnregisterEvent(this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

    public override string ToString()
    {
      return $"(@{NextExecutionTime} +{ExecutionInterval}s={ExecutionInterval})";
    }
  }
}
