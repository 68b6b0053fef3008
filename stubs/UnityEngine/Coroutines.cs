// Stand-in for the Unity engine (UnityEngine coroutines): Coroutine, the yield instructions and the scheduler that Engine's frame loop runs, with Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of the engine's yield instructions.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Waits the given scaled seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>Waits until the end of the frame, after LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Waits until after the next FixedUpdate.</summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>Yield instruction whose keepWaiting is polled each frame.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>Waits the given unscaled seconds.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float m_WaitUntilTime = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntilTime < 0f)
                {
                    m_WaitUntilTime = Time.realtimeSinceStartup + waitTime;
                }
                bool wait = Time.realtimeSinceStartup < m_WaitUntilTime;
                if (!wait)
                {
                    Reset();
                }
                return wait;
            }
        }

        public override void Reset()
        {
            m_WaitUntilTime = -1f;
        }
    }

    /// <summary>Waits until the predicate is true.</summary>
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    /// <summary>Waits while the predicate is true.</summary>
    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>A running coroutine; yield it to wait until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            None,
            NextFrame,
            Seconds,
            EndOfFrame,
            FixedUpdate,
            Coroutine,
            Poll
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Finished;
        internal WaitKind m_Wait;
        internal int m_WaitFrame;
        internal float m_ResumeTime;
        internal Coroutine m_WaitingOn;
        internal Func<bool> m_Poll;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        /// <summary>Runs until the next yield that waits, or the end.</summary>
        internal void Step()
        {
            m_Wait = WaitKind.None;
            while (!m_Finished)
            {
                if (m_Stack.Count == 0)
                {
                    Finish();
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Finish();
                    Engine.ReportException(e);
                    return;
                }
                if (m_Finished)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                if (SetWait(top.Current))
                {
                    return;
                }
            }
        }

        /// <summary>Sets what the coroutine waits for; false to go on at once.</summary>
        private bool SetWait(object yielded)
        {
            m_WaitFrame = Engine.FrameIndex;
            switch (yielded)
            {
                case null:
                    m_Wait = WaitKind.NextFrame;
                    return true;
                case WaitForSeconds w:
                    m_Wait = WaitKind.Seconds;
                    m_ResumeTime = Time.time + w.m_Seconds;
                    return true;
                case WaitForEndOfFrame _:
                    m_Wait = WaitKind.EndOfFrame;
                    return true;
                case WaitForFixedUpdate _:
                    m_Wait = WaitKind.FixedUpdate;
                    return true;
                case Coroutine c:
                    if (c.m_Finished)
                    {
                        return false;
                    }
                    m_Wait = WaitKind.Coroutine;
                    m_WaitingOn = c;
                    return true;
                case IEnumerator nested:
                    m_Stack.Push(nested);
                    return false;
            }
            // Any other yielded object with a public bool isDone, IsDone or IsCompleted property
            // (a Task, for instance), or with a public bool keepWaiting, is polled each frame
            // until it reports done in this stub, while Unity waits on its own asynchronous
            // operation types only and resumes one frame later after yielding any other object.
            Func<bool> poll = MakePoll(yielded);
            if (poll != null)
            {
                m_Wait = WaitKind.Poll;
                m_Poll = poll;
                return true;
            }
            m_Wait = WaitKind.NextFrame;
            return true;
        }

        /// <summary>Waits on anything with isDone / IsCompleted (AsyncOperation, requests, tasks) or keepWaiting.</summary>
        private static Func<bool> MakePoll(object yielded)
        {
            Type type = yielded.GetType();
            PropertyInfo done = type.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public) ?? type.GetProperty("IsDone", BindingFlags.Instance | BindingFlags.Public) ?? type.GetProperty("IsCompleted", BindingFlags.Instance | BindingFlags.Public);
            if (done != null && done.PropertyType == typeof(bool))
            {
                return () => (bool)done.GetValue(yielded);
            }
            PropertyInfo keepWaiting = type.GetProperty("keepWaiting", BindingFlags.Instance | BindingFlags.Public);
            if (keepWaiting != null && keepWaiting.PropertyType == typeof(bool))
            {
                return () => !(bool)keepWaiting.GetValue(yielded);
            }
            return null;
        }

        internal bool ReadyInUpdatePhase()
        {
            switch (m_Wait)
            {
                case WaitKind.NextFrame:
                    return Engine.FrameIndex > m_WaitFrame;
                case WaitKind.Seconds:
                    return Engine.FrameIndex > m_WaitFrame && Time.time >= m_ResumeTime;
                case WaitKind.Coroutine:
                    return m_WaitingOn.m_Finished;
                case WaitKind.Poll:
                    return Engine.FrameIndex > m_WaitFrame && m_Poll();
                default:
                    return false;
            }
        }

        internal void Finish()
        {
            if (m_Finished)
            {
                return;
            }
            m_Finished = true;
            m_Stack.Clear();
            Scheduler.OnFinished(this);
        }
    }

    /// <summary>Runs the coroutines and the Invoke calls of all MonoBehaviours.</summary>
    internal static class Scheduler
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string MethodName;
            public float Time;
            public float Repeat;
            public bool Cancelled;
        }

        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal static void Reset()
        {
            s_Coroutines.Clear();
            s_Invokes.Clear();
        }

        internal static int RunningCount => s_Coroutines.Count;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void OnFinished(Coroutine finished)
        {
            s_Coroutines.Remove(finished);
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Finished && c.m_Wait == Coroutine.WaitKind.Coroutine && c.m_WaitingOn == finished)
                {
                    c.Step();
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Owner == owner && c.m_Routine == routine)
                {
                    c.Finish();
                }
            }
        }

        internal static void Stop(Coroutine routine)
        {
            routine.Finish();
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (ReferenceEquals(c.m_Owner, owner) && c.m_MethodName == methodName)
                {
                    c.Finish();
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (ReferenceEquals(c.m_Owner, owner))
                {
                    c.Finish();
                }
            }
        }

        /// <summary>Resumes the coroutines whose wait is over (after Update).</summary>
        internal static void RunUpdatePhase()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Finished && c.ReadyInUpdatePhase())
                {
                    c.Step();
                }
            }
        }

        internal static void RunPhase(Coroutine.WaitKind kind)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Finished && c.m_Wait == kind)
                {
                    c.Step();
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, MethodName = methodName, Time = UnityEngine.Time.time + Math.Max(0f, delay), Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.Owner, owner) && (methodName == null || e.MethodName == methodName))
                {
                    e.Cancelled = true;
                }
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return s_Invokes.Exists(e => !e.Cancelled && ReferenceEquals(e.Owner, owner) && (methodName == null || e.MethodName == methodName));
        }

        /// <summary>Calls the Invoke entries that are due.</summary>
        internal static void RunInvokes()
        {
            float now = UnityEngine.Time.time;
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled)
                {
                    continue;
                }
                if (e.Owner == null)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (e.Time > now)
                {
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Time += e.Repeat;
                }
                else
                {
                    e.Cancelled = true;
                }
                if (!e.Owner.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                MethodInfo method = Messages.Find(e.Owner.GetType(), e.MethodName, null);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.MethodName + " couldn't be called.");
                    continue;
                }
                Messages.Call(e.Owner, method, null);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }
    }
}
