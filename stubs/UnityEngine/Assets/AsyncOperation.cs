// Stand-in for the Unity engine (UnityEngine.AsyncOperation, ResourceRequest): operations that finish at the end of a later frame of Engine's loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An operation that finishes at the end of a frame after the one that asked for it (the engine's frame loop
    /// runs it). Coroutines can yield it; <see cref="completed"/> handlers added after the end run at once.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_Completed;
        private bool m_AllowSceneActivation = true;

        internal AsyncOperation()
        {
        }

        public bool isDone { get; private set; }

        public float progress { get; internal set; }

        public int priority { get; set; }

        public bool allowSceneActivation
        {
            get => m_AllowSceneActivation;
            set => m_AllowSceneActivation = value;
        }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value?.Invoke(this);
                }
                else
                {
                    m_Completed += value;
                }
            }
            remove => m_Completed -= value;
        }

        /// <summary>Does the work when the frame loop reaches it; false to be asked again at the end of the next frame.</summary>
        internal virtual bool Advance() => true;

        internal void Finish()
        {
            if (isDone)
            {
                return;
            }
            progress = 1f;
            isDone = true;
            var callback = m_Completed;
            m_Completed = null;
            callback?.Invoke(this);
        }
    }

    /// <summary>A <see cref="Resources.LoadAsync(string)"/> request; <see cref="asset"/> is set when it is done.</summary>
    public class ResourceRequest : AsyncOperation
    {
        private readonly string m_Path;
        private readonly Type m_Type;
        private Object m_Asset;

        internal ResourceRequest(string path, Type type)
        {
            m_Path = path;
            m_Type = type;
        }

        public Object asset => isDone ? m_Asset : Resources.Load(m_Path, m_Type);

        internal override bool Advance()
        {
            m_Asset = Resources.Load(m_Path, m_Type);
            return true;
        }
    }

    /// <summary>The operations waiting for the end of a frame, run in the order they were asked for.</summary>
    internal static class PendingOperations
    {
        private static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();
        private static bool s_Hooked;

        internal static void Add(AsyncOperation operation)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                Engine.FrameEnded += RunPending;
                Engine.Resetting += () => s_Pending.Clear();
            }
            s_Pending.Add(operation);
        }

        private static void RunPending()
        {
            if (s_Pending.Count == 0)
            {
                return;
            }
            var batch = s_Pending.ToArray();
            s_Pending.Clear();
            var waiting = new List<AsyncOperation>();
            foreach (var operation in batch)
            {
                bool done;
                try
                {
                    done = operation.Advance();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e);
                    done = true;
                }
                if (done)
                {
                    operation.Finish();
                }
                else
                {
                    waiting.Add(operation);
                }
            }
            s_Pending.InsertRange(0, waiting);
        }
    }
}
