// Stand-in for Unity's Resource Manager (UnityEngine.ResourceManagement.AsyncOperations): operation handles for loads that finish at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>How an operation ended.</summary>
    public enum AsyncOperationStatus
    {
        None,
        Succeeded,
        Failed
    }

    /// <summary>The operation behind a handle, typed or not.</summary>
    internal interface IAsyncOperationState
    {
        object ResultObject { get; }
        AsyncOperationStatus Status { get; }
        bool IsDone { get; }
        float PercentComplete { get; }
        Exception OperationException { get; }
        string DebugName { get; }
        bool Released { get; set; }
        void AddTypelessCallback(Action<AsyncOperationHandle> callback);
        void RemoveTypelessCallback(Action<AsyncOperationHandle> callback);
        void AddDestroyedCallback(Action<AsyncOperationHandle> callback);
        void Destroy();
    }

    /// <summary>The state of one operation: its result once done, and the callbacks waiting on it.</summary>
    internal sealed class AsyncOperationState<TObject> : IAsyncOperationState
    {
        private readonly List<Action<AsyncOperationHandle<TObject>>> m_Completed = new List<Action<AsyncOperationHandle<TObject>>>();
        private readonly List<Action<AsyncOperationHandle>> m_CompletedTypeless = new List<Action<AsyncOperationHandle>>();
        private readonly List<Action<AsyncOperationHandle>> m_Destroyed = new List<Action<AsyncOperationHandle>>();

        public AsyncOperationState(string debugName)
        {
            DebugName = debugName;
        }

        public TObject Result { get; private set; }
        public object ResultObject => Result;
        public AsyncOperationStatus Status { get; private set; }
        public bool IsDone => Status != AsyncOperationStatus.None;
        /// <summary>
        /// Only 0 or 1, because operations here finish when they are created; Unity's operations
        /// can report partial progress while they run.
        /// </summary>
        public float PercentComplete => IsDone ? 1f : 0f;
        public Exception OperationException { get; private set; }
        public string DebugName { get; }
        public bool Released { get; set; }

        public void Complete(TObject result, bool success, Exception exception)
        {
            if (IsDone)
            {
                return;
            }
            Result = result;
            OperationException = success ? null : exception ?? new Exception(DebugName + " failed");
            Status = success ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            var handle = new AsyncOperationHandle<TObject>(this);
            foreach (var callback in m_Completed.ToArray())
            {
                callback(handle);
            }
            foreach (var callback in m_CompletedTypeless.ToArray())
            {
                callback(handle);
            }
            m_Completed.Clear();
            m_CompletedTypeless.Clear();
        }

        public void AddCallback(Action<AsyncOperationHandle<TObject>> callback)
        {
            if (callback == null)
            {
                return;
            }
            if (IsDone)
            {
                callback(new AsyncOperationHandle<TObject>(this));
            }
            else
            {
                m_Completed.Add(callback);
            }
        }

        public void RemoveCallback(Action<AsyncOperationHandle<TObject>> callback) => m_Completed.Remove(callback);

        public void AddTypelessCallback(Action<AsyncOperationHandle> callback)
        {
            if (callback == null)
            {
                return;
            }
            if (IsDone)
            {
                callback(new AsyncOperationHandle(this));
            }
            else
            {
                m_CompletedTypeless.Add(callback);
            }
        }

        public void RemoveTypelessCallback(Action<AsyncOperationHandle> callback) => m_CompletedTypeless.Remove(callback);

        public void AddDestroyedCallback(Action<AsyncOperationHandle> callback)
        {
            if (callback != null)
            {
                m_Destroyed.Add(callback);
            }
        }

        public void Destroy()
        {
            if (Released)
            {
                return;
            }
            Released = true;
            var handle = new AsyncOperationHandle(this);
            foreach (var callback in m_Destroyed.ToArray())
            {
                callback(handle);
            }
            m_Destroyed.Clear();
        }
    }

    /// <summary>Makes handles for operations that the stand-ins finish at once.</summary>
    internal static class CompletedOperation
    {
        /// <summary>A handle that has already succeeded with <paramref name="result"/>.</summary>
        public static AsyncOperationHandle<TObject> Succeeded<TObject>(TObject result, string debugName = null)
        {
            var state = new AsyncOperationState<TObject>(debugName ?? typeof(TObject).Name);
            state.Complete(result, true, null);
            return new AsyncOperationHandle<TObject>(state);
        }

        /// <summary>A handle that has already failed with <paramref name="message"/>.</summary>
        public static AsyncOperationHandle<TObject> Failed<TObject>(string message, string debugName = null)
        {
            var state = new AsyncOperationState<TObject>(debugName ?? typeof(TObject).Name);
            state.Complete(default, false, new Exception(message));
            return new AsyncOperationHandle<TObject>(state);
        }
    }

    /// <summary>A handle on an operation with a typed result.</summary>
    public struct AsyncOperationHandle<TObject> : IEnumerator, IEquatable<AsyncOperationHandle<TObject>>
    {
        internal readonly AsyncOperationState<TObject> m_State;

        internal AsyncOperationHandle(AsyncOperationState<TObject> state)
        {
            m_State = state;
        }

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add => Valid().AddCallback(value);
            remove => m_State?.RemoveCallback(value);
        }

        public event Action<AsyncOperationHandle> CompletedTypeless
        {
            add => Valid().AddTypelessCallback(value);
            remove => m_State?.RemoveTypelessCallback(value);
        }

        public event Action<AsyncOperationHandle> Destroyed
        {
            add => Valid().AddDestroyedCallback(value);
            // Removing a Destroyed handler does nothing in this stub, so the handler still runs on
            // Release; Unity removes it.
            remove { }
        }

        public TObject Result => Valid().Result;
        public AsyncOperationStatus Status => Valid().Status;
        public bool IsDone => !IsValid() || m_State.IsDone;
        public float PercentComplete => Valid().PercentComplete;
        public Exception OperationException => Valid().OperationException;
        public string DebugName => IsValid() ? m_State.DebugName : "InvalidHandle";
        public Task<TObject> Task => System.Threading.Tasks.Task.FromResult(Result);

        public bool IsValid() => m_State != null && !m_State.Released;

        public TObject WaitForCompletion() => Result;

        /// <summary>
        /// Returns the same handle without adding a reference. In Unity, Acquire raises the
        /// reference count, so a matching Release is needed before the operation is freed.
        /// </summary>
        public AsyncOperationHandle<TObject> Acquire() => this;

        /// <summary>
        /// One call destroys the operation here. That fires Destroyed and invalidates every copy of
        /// the handle. In Unity, Release lowers the reference count, and the operation is destroyed
        /// only when the count reaches zero.
        /// </summary>
        public void Release() => m_State?.Destroy();

        private AsyncOperationState<TObject> Valid()
        {
            if (!IsValid())
            {
                throw new Exception("Attempting to use an invalid operation handle");
            }
            return m_State;
        }

        object IEnumerator.Current => Result;

        bool IEnumerator.MoveNext() => !IsDone;

        void IEnumerator.Reset()
        {
        }

        public bool Equals(AsyncOperationHandle<TObject> other) => ReferenceEquals(m_State, other.m_State);

        public override bool Equals(object obj) => obj is AsyncOperationHandle<TObject> other && Equals(other);

        public override int GetHashCode() => m_State?.GetHashCode() ?? 0;

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> handle) => new AsyncOperationHandle(handle.m_State);
    }

    /// <summary>A handle on an operation, result untyped.</summary>
    public struct AsyncOperationHandle : IEnumerator, IEquatable<AsyncOperationHandle>
    {
        internal readonly IAsyncOperationState m_State;

        internal AsyncOperationHandle(IAsyncOperationState state)
        {
            m_State = state;
        }

        public event Action<AsyncOperationHandle> Completed
        {
            add => Valid().AddTypelessCallback(value);
            remove => m_State?.RemoveTypelessCallback(value);
        }

        public event Action<AsyncOperationHandle> Destroyed
        {
            add => Valid().AddDestroyedCallback(value);
            // As on the typed handle, removing a Destroyed handler is ignored here, unlike Unity.
            remove { }
        }

        public object Result => Valid().ResultObject;
        public AsyncOperationStatus Status => Valid().Status;
        public bool IsDone => !IsValid() || m_State.IsDone;
        public float PercentComplete => Valid().PercentComplete;
        public Exception OperationException => Valid().OperationException;
        public string DebugName => IsValid() ? m_State.DebugName : "InvalidHandle";
        public Task<object> Task => System.Threading.Tasks.Task.FromResult(Result);

        public bool IsValid() => m_State != null && !m_State.Released;

        public object WaitForCompletion() => Result;

        /// <summary>
        /// Destroys the operation at once, with no reference count, like Release on the typed
        /// handle.
        /// </summary>
        public void Release() => m_State?.Destroy();

        /// <summary>The typed handle behind this one; throws when the result type differs.</summary>
        public AsyncOperationHandle<T> Convert<T>()
        {
            if (m_State is AsyncOperationState<T> typed)
            {
                return new AsyncOperationHandle<T>(typed);
            }
            throw new InvalidCastException($"Cannot convert operation '{DebugName}' to a handle of {typeof(T).Name}");
        }

        private IAsyncOperationState Valid()
        {
            if (!IsValid())
            {
                throw new Exception("Attempting to use an invalid operation handle");
            }
            return m_State;
        }

        object IEnumerator.Current => Result;

        bool IEnumerator.MoveNext() => !IsDone;

        void IEnumerator.Reset()
        {
        }

        public bool Equals(AsyncOperationHandle other) => ReferenceEquals(m_State, other.m_State);

        public override bool Equals(object obj) => obj is AsyncOperationHandle other && Equals(other);

        public override int GetHashCode() => m_State?.GetHashCode() ?? 0;
    }
}
