using System;

namespace RSG {
    /// <summary>
    ///  Represents a <see cref="IPromise{PromisedT}">Promise</see> that is pending.
    ///  This interface should only be used by the creator of the promise who will
    ///  be responsible for resolving/rejecting the promise.
    /// </summary>
    /// <typeparam name="PromisedT">The type of value that this promise will return upon resolution.</typeparam>
    public interface IPendingPromise<PromisedT> : IRejectable {
        /// <summary>
        /// Resolves the promise.
        /// </summary>
        /// <param name="value">The value to resolve the promise with.</param>
        /// <exception cref="System.InvalidOperationException">Thrown if the associated <see cref="IPromise{PromisedT}">Promise</see> is not in the pending state.</exception>
        void Resolve(PromisedT value);

        #region Pass-Through Methods

        /// <summary>
        /// Reports the progress of the promise.
        /// </summary>
        /// <param name="progress">A value between 0 and 1 indicating the progress of the promise.</param>
        void ReportProgress(float progress);

        /// <summary>
        /// Get the ID of the associated promise.
        /// </summary>
        int Id { get; }
        #endregion
    }

    /// <summary>
    ///  Represents a <see cref="IPromise{PromisedT}">Promise</see> that is pending.
    ///  This interface should only be used by the creator of the promise who will
    ///  be responsible for resolving/rejecting the promise.
    /// </summary>
    public interface IPendingPromise : IRejectable
    {
        /// <summary>
        /// Resolves the promise.
        /// Throws an InvalidOperationException if the promise has already been rejected or resolved.
        /// </summary>
        void Resolve();

        #region Pass-Through Methods

        /// <summary>
        /// Reports the progress of the promise.
        /// </summary>
        /// <param name="progress">A value between 0 and 1 indicating the progress of the promise.</param>
        void ReportProgress(float progress);

        /// <summary>
        /// Get the ID of the associated promise.
        /// </summary>
        int Id { get; }

        #endregion
    }
}
