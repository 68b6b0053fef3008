// Stand-in for Unity's main-thread synchronization context (UnityEngine.UnitySynchronizationContext): the engine installs it on its thread; what is posted to it runs in the next frame's player loop.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// The engine thread's synchronization context, so that TaskScheduler.FromCurrentSynchronizationContext and awaits
    /// come back to the frame loop. Post queues the callback for the next frame (run by Engine.RunFrame after Invoke);
    /// Send runs it at once.
    /// </summary>
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        private readonly object m_Lock = new object();
        private List<KeyValuePair<SendOrPostCallback, object>> m_Posted = new List<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (m_Lock)
            {
                m_Posted.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            d(state);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>Runs the callbacks posted so far; those that they post wait for the next frame.</summary>
        internal void Exec()
        {
            List<KeyValuePair<SendOrPostCallback, object>> batch;
            lock (m_Lock)
            {
                if (m_Posted.Count == 0)
                {
                    return;
                }
                batch = m_Posted;
                m_Posted = new List<KeyValuePair<SendOrPostCallback, object>>();
            }
            foreach (KeyValuePair<SendOrPostCallback, object> posted in batch)
            {
                try
                {
                    posted.Key(posted.Value);
                }
                catch (Exception e)
                {
                    Engine.ReportException(e);
                }
            }
        }
    }
}
