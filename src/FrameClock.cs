using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The frame's phases, run in order once a frame: the network update, then the work that follows
/// the network sync being submitted. Listeners are added to and removed from a phase.
/// </summary>
public static class FrameClock
{
    public enum Phase
    {
        NetworkUpdate,
        AfterSyncSubmit
    }

    public static readonly PhasedUpdate OnUpdate = new PhasedUpdate();

    /// <summary>
    /// Runs every phase's listeners, in phase order.
    /// </summary>
    public static void Tick()
    {
        foreach (Phase phase in Enum.GetValues(typeof(Phase)))
        {
            OnUpdate.Invoke(phase);
        }
    }

    /// <summary>
    /// The listeners of each phase.
    /// </summary>
    public class PhasedUpdate
    {
        private readonly Dictionary<Phase, List<Action>> listeners = new Dictionary<Phase, List<Action>>();

        /// <summary>
        /// Adds the listener to the phase (add true) or removes it (add false). The first listener
        /// starts the clock's runner.
        /// </summary>
        public void AddListener(Phase phase, Action listener, bool add)
        {
            if (listener == null)
            {
                return;
            }
            if (!listeners.TryGetValue(phase, out var list))
            {
                list = new List<Action>();
                listeners[phase] = list;
            }
            if (add)
            {
                if (!list.Contains(listener))
                {
                    list.Add(listener);
                }
                FrameClockRunner.Ensure();
            }
            else
            {
                list.Remove(listener);
            }
        }

        public void Invoke(Phase phase)
        {
            if (!listeners.TryGetValue(phase, out var list))
            {
                return;
            }
            foreach (var listener in list.ToArray())
            {
                listener();
            }
        }
    }
}

/// <summary>
/// Ticks the frame clock at the end of each frame.
/// </summary>
public class FrameClockRunner : MonoBehaviour
{
    private static FrameClockRunner instance;

    public static void Ensure()
    {
        if (instance != null)
        {
            return;
        }
        instance = new GameObject(nameof(FrameClockRunner)).AddComponent<FrameClockRunner>();
        DontDestroyOnLoad(instance.gameObject);
    }

    public void LateUpdate()
    {
        FrameClock.Tick();
    }
}
