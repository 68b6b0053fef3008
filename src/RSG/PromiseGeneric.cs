/*
 * Implements a value-carrying promise. Every Then, Catch and Finally builds a new downstream
 * promise and wires it to this one through the base class's WhenSettled. Callbacks that return
 * promises are joined by Forward, which copies the inner promise's progress and outcome onto the
 * downstream one. All and Race combine several promises by counting down or by taking the first to
 * settle. Done closes a chain by sending stray rejections to Promise.UnhandledException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    /// <summary>
    /// A promise of a value of type <typeparamref name="PromisedT"/>.
    /// </summary>
    public class Promise<PromisedT> : PromiseBase, IPromise<PromisedT>, IPendingPromise<PromisedT>
    {
        /// <summary>
        /// The value handlers read this when they run, so it must be set before the resolve
        /// handlers fire.
        /// </summary>
        private PromisedT _resolveValue;

        public Promise()
        {
        }

        public Promise(Action<Action<PromisedT>, Action<Exception>> resolver)
        {
            try
            {
                // The resolver receives this promise's Resolve and Reject. An exception thrown by
                // the resolver itself rejects the promise.
                resolver(Resolve, Reject);
            }
            catch (Exception ex)
            {
                Reject(ex);
            }
        }

        public static IPromise<PromisedT> Resolved(PromisedT value)
        {
            var promise = new Promise<PromisedT>();
            promise.Resolve(value);
            return promise;
        }

        public static IPromise<PromisedT> Rejected(Exception ex)
        {
            var promise = new Promise<PromisedT>();
            promise.Reject(ex);
            return promise;
        }

        /// <summary>
        /// Resolves with every value in the order of the promises; rejects with the first rejection.
        /// </summary>
        public static IPromise<IEnumerable<PromisedT>> All(IEnumerable<IPromise<PromisedT>> promises)
        {
            var list = promises.ToList();
            var values = new PromisedT[list.Count];
            var remaining = list.Count;
            var result = new Promise<IEnumerable<PromisedT>>();
            // With no promises, the result resolves at once with an empty array.
            if (remaining == 0)
            {
                result.Resolve(values);
            }
            for (var i = 0; i < list.Count; i++)
            {
                // All closures share the loop variable, so each handler needs its own copy of the
                // index to write into the right slot.
                var index = i;
                list[i].Then(value =>
                {
                    values[index] = value;
                    remaining--;
                    // Values land by index, not by arrival. If promise 2 resolves first, then 0,
                    // then 1, the result resolves after the third with [v0, v1, v2].
                    if (remaining == 0 && result.CurState == PromiseState.Pending) result.Resolve(values);
                }, ex =>
                {
                    // The pending check lets a second rejection, or a later resolution, pass
                    // without settling the result twice.
                    if (result.CurState == PromiseState.Pending) result.Reject(ex);
                }).Done();
            }
            return result;
        }

        /// <summary>
        /// Settles as the first of the promises to settle.
        /// </summary>
        public static IPromise<PromisedT> Race(IEnumerable<IPromise<PromisedT>> promises)
        {
            var list = promises.ToList();
            if (list.Count == 0)
            {
                // An empty race has no promise that could settle it, so it fails at once instead.
                throw new InvalidOperationException("Race needs at least one promise.");
            }
            var result = new Promise<PromisedT>();
            foreach (var promise in list)
            {
                promise.Then(value =>
                {
                    if (result.CurState == PromiseState.Pending) result.Resolve(value);
                }, ex =>
                {
                    if (result.CurState == PromiseState.Pending) result.Reject(ex);
                }).Done();
            }
            return result;
        }

        /// <summary>
        /// Hands the outcome and progress of <paramref name="source"/> on to <paramref name="target"/>.
        /// </summary>
        internal static void Forward(IPromise<PromisedT> source, Promise<PromisedT> target)
        {
            // Progress is hooked up before the outcome, so updates that arrive before settling
            // still reach the target.
            source.Progress(target.ReportProgress).Then(value => target.Resolve(value), ex => target.Reject(ex)).Done();
        }

        public void Resolve(PromisedT value)
        {
            _resolveValue = value;
            ResolveCore();
        }

        private void WhenSettled(IRejectable result, Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            // The lambda reads _resolveValue when it runs, not when it is attached.
            WhenSettled(result, () => onResolved(_resolveValue), onRejected);
        }

        public IPromise<PromisedT> WithName(string name)
        {
            Name = name;
            return this;
        }

        public void Done(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            // Exceptions thrown by the handlers reject the Then result, and the Catch then reports
            // them with this promise as the sender.
            Then(onResolved, onRejected).Catch(ex => Promise.PropagateUnhandledException(this, ex));
        }

        public void Done(Action<PromisedT> onResolved)
        {
            Then(onResolved).Catch(ex => Promise.PropagateUnhandledException(this, ex));
        }

        public void Done()
        {
            // Rejections are reported, and a resolution passes through unused.
            Catch(ex => Promise.PropagateUnhandledException(this, ex));
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var result = new Promise();
            // The value is dropped: the returned promise only signals that the chain finished, and
            // after a rejection it resolves once onRejected has run.
            WhenSettled(result, value => result.Resolve(), ex =>
            {
                onRejected(ex);
                result.Resolve();
            });
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise<PromisedT> Catch(Func<Exception, PromisedT> onRejected)
        {
            var result = new Promise<PromisedT>();
            // On the recovery path the exception is turned into a value, so the returned promise
            // resolves either way unless onRejected throws.
            WhenSettled(result, value => result.Resolve(value), ex => result.Resolve(onRejected(ex)));
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved)
        {
            return Then(onResolved, null, null);
        }

        public IPromise Then(Func<PromisedT, IPromise> onResolved)
        {
            return Then(onResolved, null, null);
        }

        public IPromise Then(Action<PromisedT> onResolved)
        {
            return Then(onResolved, null, null);
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected)
        {
            return Then(onResolved, onRejected, null);
        }

        public IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected)
        {
            return Then(onResolved, onRejected, null);
        }

        public IPromise Then(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            return Then(onResolved, onRejected, null);
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected, Action<float> onProgress)
        {
            var result = new Promise<ConvertedT>();
            // The promise the callback returns, not the callback's return itself, decides the
            // result, and that promise's progress is forwarded too.
            WhenSettled(result, value => Promise<ConvertedT>.Forward(onResolved(value), result), ex =>
            {
                // Without onRejected, the rejection passes through. With it, the promise
                // onRejected returns replaces the rejection, so the chain can recover.
                if (onRejected == null) result.Reject(ex);
                else Promise<ConvertedT>.Forward(onRejected(ex), result);
            });
            // The caller's progress handler is registered before the downstream one, so it sees
            // each update first. A null onProgress is skipped.
            AddProgressHandler(onProgress);
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            var result = new Promise();
            WhenSettled(result, value =>
            {
                if (onResolved == null) result.Resolve();
                else Promise.Forward(onResolved(value), result);
            }, ex =>
            {
                // Unlike the typed overload above, onRejected here only observes: the result still
                // rejects with the same exception afterwards.
                onRejected?.Invoke(ex);
                result.Reject(ex);
            });
            AddProgressHandler(onProgress);
            AddProgressHandler(result.ReportProgress);
            return result;
        }

        public IPromise Then(Action<PromisedT> onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            var result = new Promise();
            WhenSettled(result, value =>
            {
                onResolved?.Invoke(value);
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

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform)
        {
            // A plain value transform is wrapped in an already-resolved promise. A throw inside
            // transform rejects the returned promise through WhenSettled.
            return Then(value => Promise<ConvertedT>.Resolved(transform(value)), null, null);
        }

        public IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain)
        {
            // ThenAll and ThenRace wait for the combined promise built from what chain returns for
            // the resolved value.
            return Then(value => Promise<ConvertedT>.All(chain(value)), null, null);
        }

        public IPromise ThenAll(Func<PromisedT, IEnumerable<IPromise>> chain)
        {
            return Then(value => Promise.All(chain(value)), null, null);
        }

        public IPromise<ConvertedT> ThenRace<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain)
        {
            return Then(value => Promise<ConvertedT>.Race(chain(value)), null, null);
        }

        public IPromise ThenRace(Func<PromisedT, IEnumerable<IPromise>> chain)
        {
            return Then(value => Promise.Race(chain(value)), null, null);
        }

        public IPromise<PromisedT> Finally(Action onComplete)
        {
            var result = new Promise<PromisedT>();
            // onComplete runs on both paths and the original outcome is passed on. If onComplete
            // throws, the result rejects with that exception instead.
            WhenSettled(result, value =>
            {
                onComplete();
                result.Resolve(value);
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
            // The intermediate promise resolves on either outcome, so onResolved runs after a
            // rejection too, and the exception is dropped.
            WhenSettled(result, value => result.Resolve(), ex => result.Resolve());
            return result.Then(onResolved);
        }

        public IPromise<ConvertedT> ContinueWith<ConvertedT>(Func<IPromise<ConvertedT>> onComplete)
        {
            var result = new Promise();
            WhenSettled(result, value => result.Resolve(), ex => result.Resolve());
            return result.Then(onComplete);
        }

        public IPromise<PromisedT> Progress(Action<float> onProgress)
        {
            // Returns this promise rather than a new one. The handler is kept only while the
            // promise is pending.
            AddProgressHandler(onProgress);
            return this;
        }
    }
}
