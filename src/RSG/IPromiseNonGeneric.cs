/*
 * Declares the chaining surface of a promise that settles without a value, plus the arguments
 * carried by Promise.UnhandledException. Chains are built with Then, Catch, Finally and the All
 * and Race combinators, each of which returns a new promise. A chain is closed with Done, which
 * sends any rejection left unhandled to that event.
 */
using System;
using System.Collections.Generic;

namespace RSG
{
    /// <summary>
    /// A promise that resolves without a value: the non-generic form of <see cref="IPromise{PromisedT}"/>.
    /// </summary>
    public interface IPromise
    {
        int Id { get; }

        IPromise WithName(string name);

        /// <summary>
        /// Done returns nothing, so it can only be the last call in a chain.
        /// </summary>
        void Done(Action onResolved, Action<Exception> onRejected);
        void Done(Action onResolved);
        void Done();

        IPromise Catch(Action<Exception> onRejected);

        /// <summary>
        /// The forms taking a promise-returning callback wait for the promise it returns. The
        /// Action forms settle as soon as the callback finishes.
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved);
        IPromise Then(Func<IPromise> onResolved);
        IPromise Then(Action onResolved);
        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected);
        IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected);
        IPromise Then(Action onResolved, Action<Exception> onRejected);
        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected, Action<float> onProgress);
        IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected, Action<float> onProgress);
        IPromise Then(Action onResolved, Action<Exception> onRejected, Action<float> onProgress);

        IPromise ThenAll(Func<IEnumerable<IPromise>> chain);
        IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain);
        IPromise ThenRace(Func<IEnumerable<IPromise>> chain);
        IPromise<ConvertedT> ThenRace<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain);

        IPromise Finally(Action onComplete);
        /// <summary>
        /// The ContinueWith callbacks run whether this promise resolved or rejected.
        /// </summary>
        IPromise ContinueWith(Func<IPromise> onResolved);
        IPromise<ConvertedT> ContinueWith<ConvertedT>(Func<IPromise<ConvertedT>> onComplete);
        IPromise Progress(Action<float> onProgress);
    }

    /// <summary>
    /// Arguments of <see cref="Promise.UnhandledException"/>.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the rejection that reached the end of a Done chain.
        /// </summary>
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
