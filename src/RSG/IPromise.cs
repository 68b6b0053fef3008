using System;
using System.Collections.Generic;

namespace RSG
{
    /// <summary>
    /// Represents an object that calls its anonymous function while passing errors through to the next promise in the chain.
    /// </summary>
    /// <typeparam name="PromisedT">The type of argument that may need to be supplied to the next promise.</typeparam>
    public interface IPromise<PromisedT> {
        /// <summary>
        /// Get the ID of the promise.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Set the name of the promise.
        /// This is used when tracking promise chains via Promise.EnablePromiseTracking().
        /// </summary>
        /// <param name="name">The name to identify the promise in the trace.</param>
        IPromise<PromisedT> WithName(string name);

        /// <summary>
        /// Completes the promise.
        /// onResolved is called on success.
        /// onRejected is called on error.
        /// </summary>
        void Done(Action<PromisedT> onResolved, Action<System.Exception> onRejected);
        /// <summary>
        /// Ends the chain; a rejection here is not handled and goes to the library's
        /// unhandled-exception event.
        /// </summary>
        void Done(Action<PromisedT> onResolved);
        void Done();

        /// <summary>
        /// Handle errors for the promise.
        /// </summary>
        IPromise Catch(Action<System.Exception> onRejected);

        /// <summary>
        /// Handle errors for the promise.
        /// </summary>
        IPromise<PromisedT> Catch(Func<System.Exception, PromisedT> onRejected);

        /// <summary>
        /// Chain a promise to this promise.
        /// </summary>
        /// <param name="onResolved">The function to invoke when the promise is resolved.</param>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved);

        /// <summary>
        /// The callback returns a non-generic promise, so the resolved value is dropped after it.
        /// </summary>
        IPromise Then(Func<PromisedT, IPromise> onResolved);

        /// <summary>
        /// Synchronous side effect; the returned promise resolves once the callback returns.
        /// </summary>
        IPromise Then(Action<PromisedT> onResolved);

        #region Catch and Then Chaining Combos

        /// <summary>
        /// The rejection handler must also return a promise of ConvertedT so both paths agree.
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<System.Exception, IPromise<ConvertedT>> onRejected);

        /// <summary>
        /// Chain a promise to this promise.
        /// </summary>
        /// <param name="onResolved">The function to invoke when the promise is resolved.</param>
        /// <param name="onRejected">The function to invoke when the promise is rejected.</param>
        IPromise Then(Func<PromisedT, IPromise> onResolved,
                       Action<Exception> onRejected);

        IPromise Then(Action<PromisedT> onResolved,
                       Action<Exception> onRejected);

        #endregion

        #region Catch and Then Chaining Combos Including Progress

        /// <summary>
        /// Chain a promise to this promise.
        /// </summary>
        /// <param name="onResolved">The function to invoke when the promise is resolved.</param>
        /// <param name="onRejected">The function to invoke when the promise is rejected.</param>
        /// <param name="onProgress">The function to invoke when progress notifications are passed through from the current promise.</param>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved,
                                                                                Func<Exception, IPromise<ConvertedT>> onRejected,
                                                                                Action<float> onProgress);

        /// <summary>
        /// Chain a promise to this promise.
        /// </summary>
        /// <param name="onResolved">The function to invoke when the promise is resolved.</param>
        /// <param name="onRejected">The function to invoke when the promise is rejected.</param>
        /// <param name="onProgress">The function to invoke when progress notifications are passed through from the current promise.</param>
        IPromise Then(Func<PromisedT, IPromise> onResolved,
                       Action<Exception> onRejected,
                       Action<float> onProgress);

        /// <summary>
        /// As above plus progress; progress callbacks receive values from 0 to 1.
        /// </summary>
        IPromise Then(Action<PromisedT> onResolved,
                       Action<Exception> onRejected,
                       Action<float> onProgress);
        #endregion

        /// <summary>
        /// Maps the value synchronously, e.g. an int 3 to the string "3".
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);


        /// <summary>
        /// Resolves with every result in input order; an empty sequence resolves at once.
        /// </summary>
        IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(
                Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain);

        IPromise ThenAll(Func<PromisedT, IEnumerable<IPromise>> chain);

        /// <summary>
        /// Settles with the first input to settle and needs at least one promise.
        /// </summary>
        IPromise<ConvertedT> ThenRace<ConvertedT>(
                        Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain);

        IPromise ThenRace(Func<PromisedT, IEnumerable<IPromise>> chain);

        /// <summary>
        /// Runs on resolve and reject alike, then passes the original outcome on.
        /// </summary>
        IPromise<PromisedT> Finally(Action onComplete);

        /// <summary>
        /// Runs after either outcome; a rejection is swallowed, not passed on.
        /// </summary>
        IPromise ContinueWith(Func<IPromise> onResolved);

        IPromise<ConvertedT> ContinueWith<ConvertedT>(Func<IPromise<ConvertedT>> onComplete);

        /// <summary>
        /// Registers a progress listener and returns the same promise type for chaining.
        /// </summary>
        IPromise<PromisedT> Progress(Action<float> onProgress);

    }
}
