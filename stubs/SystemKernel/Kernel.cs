// Stand-in for the System.Kernel scheduling library (Times, Dispatch, Kernel.Collections.Symbol) that
// the rank medal uses: no registry serves it. Dispatch runs its calls in order on the engine's frame
// loop, each after its delay counted from the call before it.
using System.Collections.Generic;
using UnityEngine;

namespace System.Kernel
{
    /// <summary>A moment of play: where it happens.</summary>
    public struct Times
    {
        public Vector3 TemporalPosition;
    }
}

namespace System
{
    /// <summary>
    /// A chain of calls: each Call runs delayBy seconds after the one before it (at once when nothing
    /// waits), Parallel runs all its calls at the same point of the chain.
    /// </summary>
    public class Dispatch
    {
        private readonly Queue<KeyValuePair<float, Action<Dispatch>[]>> m_Pending = new Queue<KeyValuePair<float, Action<Dispatch>[]>>();
        private float m_ChainTime = -1f;

        public Dispatch Call(Action<Dispatch> call, float delayBy = 0f) => Schedule(delayBy, call);

        public Dispatch Parallel(params Action<Dispatch>[] calls) => Schedule(0f, calls);

        private Dispatch Schedule(float delayBy, params Action<Dispatch>[] calls)
        {
            m_ChainTime = Math.Max(m_ChainTime, Time.time) + delayBy;
            if (m_Pending.Count == 0 && delayBy <= 0f)
            {
                Run(calls);
                return this;
            }
            if (m_Pending.Count == 0)
            {
                UnityEngine.Engine.Updated += Step;
            }
            m_Pending.Enqueue(new KeyValuePair<float, Action<Dispatch>[]>(m_ChainTime, calls));
            return this;
        }

        private void Step()
        {
            while (m_Pending.Count > 0 && m_Pending.Peek().Key <= Time.time)
            {
                Run(m_Pending.Dequeue().Value);
            }
            if (m_Pending.Count == 0)
            {
                UnityEngine.Engine.Updated -= Step;
            }
        }

        private void Run(Action<Dispatch>[] calls)
        {
            foreach (var call in calls)
            {
                call(this);
            }
        }
    }
}

namespace Kernel.Collections
{
    /// <summary>A named symbol.</summary>
    public class Symbol
    {
    }
}
