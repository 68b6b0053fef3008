/*
 * Implements the valueless promise and the static services both promise classes depend on: the
 * optional registry of pending promises, the UnhandledException event fed by Done, and the Forward
 * helper that joins a callback's promise to a downstream one. Chaining follows the same scheme as
 * the generic class, with each Then, Catch or Finally creating a new promise settled through
 * WhenSettled. Here the resolve callbacks take no value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG.Exceptions;

namespace RSG
{
    /// <summary>
    /// A promise that resolves without a value.
    /// </summary>
    public class Promise : PromiseBase, IPromise, IPendingPromise
    {
        /// <summary>
        /// While true, every pending promise is kept in <see cref="PendingPromises"/>.
        /// </summary>
        public static bool EnablePromiseTracking = false;

        /// <summary>
        /// Entries are added only when tracking was on as a promise was built. Settling removes a
        /// promise whether or not it was added.
        /// </summary>
        public static readonly HashSet<IPromiseInfo> PendingPromises = new HashSet<IPromiseInfo>();

        /// <summary>
        /// Raised for a rejection that reaches the end of a chain closed with Done.
        /// </summary>
        public static event EventHandler<ExceptionEventArgs> UnhandledException;

        public Promise()
        {
        }

        public Promise(Action<Action, Action<Exception>> resolver)
        {
            try
            {
                resolver(Resolve, Reject);
            }
            catch (Exception ex)
            {
                // A throw from the resolver rejects the promise instead of escaping the
                // constructor.
                Reject(ex);
            }
        }

        public static IPromise Resolved()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        public static IPromise Rejected(Exception ex)
        {
            var promise = new Promise();
            promise.Reject(ex);
            return promise;
        }

        /// <summary>
        /// Resolves once every promise has; rejects with the first rejection.
        /// </summary>
        public static IPromise All(IEnumerable<IPromise> promises)
        {
            var list = promises.ToList();
            var result = new Promise();
            var remaining = list.Count;
            if (remaining == 0)
            {
                // There is nothing to wait for, so the result resolves immediately.
                result.Resolve();
            }
            foreach (var promise in list)
            {
                promise.Then(() =>
                {
                    // remaining counts down to 0 and the last resolution resolves the result. The
                    // pending check skips this if a rejection got there first.
                    remaining--;
                    if (remaining == 0 && result.CurState == PromiseState.Pending) result.Resolve();
                }, ex =>
                {
                    if (result.CurState == PromiseState.Pending) result.Reject(ex);
                }).Done();
            }
            return result;
        }

        /// <summary>
        /// Settles as the first of the promises to settle.
        /// </summary>
        public static IPromise Race(IEnumerable<IPromise> promises)
        {
            var list = promises.ToList();
            if (list.Count == 0)
            {
                // An empty race has no promise that could settle it, so it fails at once.
                throw new InvalidOperationException("Race needs at least one promise.");
            }
            var result = new Promise();
            foreach (var promise in list)
            {
                promise.Then(() =>
                {
                    if (result.CurState == PromiseState.Pending) result.Resolve();
                }, ex =>
                {
                    if (result.CurState == PromiseState.Pending) result.Reject(ex);
                }).Done();
            }
            return result;
        }

        internal static void PropagateUnhandledException(object sender, Exception ex)
        {
            // With no subscribers, the exception goes nowhere.
            UnhandledException?.Invoke(sender, new ExceptionEventArgs(ex));
        }

        /// <summary>
        /// Hands the outcome and progress of <paramref name="source"/> on to <paramref name="target"/>.
        /// </summary>
        internal static void Forward(IPromise source, Promise target)
        {
            // Unlike the generic version, no value is carried; only progress and the outcome reach
            // target.
            source.Progress(target.ReportProgress).Then(() => target.Resolve(), ex => target.Reject(ex)).Done();
        }

        public void Resolve()
        {
            // Resolving or rejecting an already-settled promise throws a PromiseStateException
            // from the base class.
            ResolveCore();
        }

        public IPromise WithName(string name)
        {
            Name = name;
            return this;
        }

        public void Done(Action onResolved, Action<Exception> onRejected)
        {
            // Handler exceptions reject the Then result, and the Catch reports them with this
            // promise as the sender.
            Then(onResolved, onRejected).Catch(ex => PropagateUnhandledException(this, ex));
        }

        public void Done(Action onResolved)
        {
            Then(onResolved).Catch(ex => PropagateUnhandledException(this, ex));
        }

        public void Done()
        {
            Catch(ex => PropagateUnhandledException(this, ex));
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var result = new Promise();
            // Passing result.Resolve as the resolve callback makes the returned promise resolve
            // right after this one. After a rejection it resolves once onRejected has run.
            WhenSettled(result, result.Resolve, ex =>
            {
                onRejected(ex);
                result.Resolve();
            });
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved)
        {
            return Then(onResolved, null, null);
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            return Then(onResolved, null, null);
        }

        public IPromise Then(Action onResolved)
        {
            return Then(onResolved, null, null);
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected)
        {
            return Then(onResolved, onRejected, null);
        }

        public IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected)
        {
            return Then(onResolved, onRejected, null);
        }

        public IPromise Then(Action onResolved, Action<Exception> onRejected)
        {
            return Then(onResolved, onRejected, null);
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected, Action<float> onProgress)
        {
            var result = new Promise<ConvertedT>();
            // The callback's promise is forwarded into the typed result, which is how a valueless
            // promise leads into a value-carrying one.
            WhenSettled(result, () => Promise<ConvertedT>.Forward(onResolved(), result), ex =>
            {
                // A null onRejected passes the rejection through. Otherwise the promise onRejected
                // returns decides the result and can recover.
                if (onRejected == null) result.Reject(ex);
                else Promise<ConvertedT>.Forward(onRejected(ex), result);
            });
            // Progress reaches the caller's handler first, then the returned promise.
            AddProgressHandler(onProgress);
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            var result = new Promise();
            WhenSettled(result, () =>
            {
                // A null callback resolves the result right away. Otherwise the result waits for
                // the promise the callback returns.
                if (onResolved == null) result.Resolve();
                else Forward(onResolved(), result);
            }, ex =>
            {
                // Here onRejected only observes: the result still rejects with the same exception.
                onRejected?.Invoke(ex);
                result.Reject(ex);
            });
            AddProgressHandler(onProgress);
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise Then(Action onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            var result = new Promise();
            WhenSettled(result, () =>
            {
                // A throw from onResolved is caught by WhenSettled and rejects the result instead
                // of resolving it.
                onResolved?.Invoke();
                result.Resolve();
            }, ex =>
            {
                onRejected?.Invoke(ex);
                result.Reject(ex);
            });
            AddProgressHandler(onProgress);
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise ThenAll(Func<IEnumerable<IPromise>> chain)
        {
            // chain runs only after this promise resolves, and All then combines the promises it
            // returns.
            return Then(() => All(chain()));
        }

        public IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain)
        {
            return Then(() => Promise<ConvertedT>.All(chain()));
        }

        public IPromise ThenRace(Func<IEnumerable<IPromise>> chain)
        {
            // The first of chain's promises to settle decides the outcome. An empty sequence makes
            // Race throw, and WhenSettled turns that throw into a rejection.
            return Then(() => Race(chain()));
        }

        public IPromise<ConvertedT> ThenRace<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain)
        {
            return Then(() => Promise<ConvertedT>.Race(chain()));
        }

        public IPromise Finally(Action onComplete)
        {
            var result = new Promise();
            // onComplete runs on both paths and the original outcome is kept, unless onComplete
            // throws, which rejects the result.
            WhenSettled(result, () =>
            {
                onComplete();
                result.Resolve();
            }, ex =>
            {
                onComplete();
                result.Reject(ex);
            });
            return result;
        }

        public IPromise ContinueWith(Func<IPromise> onResolved)
        {
            var result = new Promise();
            // Both outcomes resolve the intermediate promise, so onResolved runs after a rejection
            // as well, and the exception is discarded.
            WhenSettled(result, result.Resolve, ex => result.Resolve());
            return result.Then(onResolved);
        }

        public IPromise<ConvertedT> ContinueWith<ConvertedT>(Func<IPromise<ConvertedT>> onComplete)
        {
            var result = new Promise();
            WhenSettled(result, result.Resolve, ex => result.Resolve());
            return result.Then(onComplete);
        }

        public IPromise Progress(Action<float> onProgress)
        {
            // Returns this same promise, so further calls chain on it.
            AddProgressHandler(onProgress);
            return this;
        }
    }
}
