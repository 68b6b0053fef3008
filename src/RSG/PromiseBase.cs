/*
 * Holds the settlement logic shared by both promise classes. Callbacks wait in three lists while
 * the promise is pending. Settle moves the state once to Resolved or Rejected, after which the
 * matching list runs and all three lists are cleared. WhenSettled is the single entry point the
 * subclasses use to attach work, and it runs the work at once if the promise has already settled.
 * A promise joins Promise.PendingPromises only if tracking is on when it is built, and settling
 * removes it.
 */
using System;
using System.Collections.Generic;
using RSG.Exceptions;

namespace RSG
{
    /// <summary>
    /// What <see cref="Promise"/> and <see cref="Promise{PromisedT}"/> share: the id and name, the state, and the
    /// handlers that run once the promise settles or reports progress.
    /// </summary>
    public abstract class PromiseBase : IPromiseInfo, IRejectable
    {
        /// <summary>
        /// Ids start at 1 and rise in construction order.
        /// </summary>
        private static int _nextPromiseId;

        private List<Action> _resolveHandlers = new List<Action>();
        private List<Action<Exception>> _rejectHandlers = new List<Action<Exception>>();
        private List<Action<float>> _progressHandlers = new List<Action<float>>();
        private Exception _rejectionException;

        protected PromiseBase()
        {
            Id = ++_nextPromiseId;
            if (Promise.EnablePromiseTracking)
            {
                Promise.PendingPromises.Add(this);
            }
        }

        public int Id { get; }

        public string Name { get; protected set; }

        public PromiseState CurState { get; private set; } = PromiseState.Pending;

        public void Reject(Exception ex)
        {
            // A null exception is replaced by a PromiseException, so reject handlers always
            // receive an exception.
            _rejectionException = ex ?? new PromiseException("Rejected without an exception.");
            // Settle runs before any handler, in both Reject and ResolveCore. A second settle
            // therefore throws here, and a handler that attaches more work finds the promise
            // settled and runs that work at once instead of adding to the list being iterated.
            Settle(PromiseState.Rejected);
            foreach (var handler in _rejectHandlers)
            {
                handler(_rejectionException);
            }
            // Clearing drops the captured closures, so a settled promise stops referencing its
            // downstream chain.
            ClearHandlers();
        }

        public void ReportProgress(float progress)
        {
            if (CurState != PromiseState.Pending)
            {
                throw new PromiseStateException($"Progress reported on a promise in state {CurState}: {Id} {Name}");
            }
            // The handlers are copied first, so a handler that adds another progress handler does
            // not change the list mid-loop.
            foreach (var handler in _progressHandlers.ToArray())
            {
                handler(progress);
            }
        }

        /// <summary>
        /// Sets the final state and runs the resolve handlers; the generic promise stores its value first.
        /// </summary>
        protected void ResolveCore()
        {
            Settle(PromiseState.Resolved);
            foreach (var handler in _resolveHandlers)
            {
                handler();
            }
            ClearHandlers();
        }

        /// <summary>
        /// Runs one of the handlers once the promise settles (at once when it has). A handler that throws
        /// rejects <paramref name="result"/>.
        /// </summary>
        protected void WhenSettled(IRejectable result, Action onResolved, Action<Exception> onRejected)
        {
            Action resolved = () =>
            {
                // An exception thrown by a callback becomes the rejection of the downstream result
                // instead of escaping to whoever settled this promise.
                try { onResolved(); }
                catch (Exception ex) { result.Reject(ex); }
            };
            Action<Exception> rejected = exception =>
            {
                try { onRejected(exception); }
                catch (Exception ex) { result.Reject(ex); }
            };
            switch (CurState)
            {
                case PromiseState.Resolved:
                    resolved();
                    break;
                case PromiseState.Rejected:
                    rejected(_rejectionException);
                    break;
                default:
                    _resolveHandlers.Add(resolved);
                    _rejectHandlers.Add(rejected);
                    break;
            }
        }

        protected void AddProgressHandler(Action<float> onProgress)
        {
            // Once settled, no more progress can arrive, so late handlers and null handlers are
            // ignored.
            if (CurState == PromiseState.Pending && onProgress != null)
            {
                _progressHandlers.Add(onProgress);
            }
        }

        private void Settle(PromiseState state)
        {
            if (CurState != PromiseState.Pending)
            {
                throw new PromiseStateException($"Settled as {state} a promise already {CurState}: {Id} {Name}");
            }
            CurState = state;
            Promise.PendingPromises.Remove(this);
        }

        private void ClearHandlers()
        {
            _resolveHandlers.Clear();
            _rejectHandlers.Clear();
            _progressHandlers.Clear();
        }
    }
}
