#if (UNITY_4 || UNITY_5)
#define UNITY
#endif

using System;
#if !NET_4XXX
#endif

#if UNITY
using UnityEngine;
#endif

namespace RSG
{
    /// <summary>
    /// Internal interface used for tracking promises.
    /// </summary>
    public interface IPromiseInfo
    {
        /// <summary>
        /// The ID of the promise.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// The name of the promise.
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// Interface describing a promise timer.
    /// </summary>
    public interface IPromiseTimer
    {
        /// <summary>
        /// The returned promise will be resolved after a certain number of seconds have elapsed.
        /// The wait will use the timer's update time to evaluate the times.
        /// </summary>
        /// <param name="seconds">The minimum number of seconds to wait to resolve the promise.</param>
        /// <returns>An IPromise that will be resolved after a given amount of time.</returns>
        IPromise WaitFor(float seconds);

        /// <summary>
        /// Wait until the predicate is true.
        /// </summary>
        /// <param name="predicate">A function that returns true if the promise should be resolved.</param>
        /// <returns>An IPromise that will be resolved after a predicate indicates it should be.</returns>
        IPromise WaitUntil(Func<TimeData, bool> predicate);

        /// <summary>
        /// Wait until the predicate is false.
        /// </summary>
        /// <param name="predicate">A function that returns true if the promise should be resolved.</param>
        /// <returns>An IPromise that will be resolved after a predicate indicates it should be.</returns>
        IPromise WaitWhile(Func<TimeData, bool> predicate);

        /// <summary>
        /// Advances the internal update time, processes all of the pending tasks and evaluates any predicate waits.
        /// </summary>
        /// <param name="deltaTime">The time to advance the timer.</param>
        void Update(float deltaTime);

        /// <summary>
        /// Attempt to cancel a promise associated with the current timer.
        /// </summary>
        /// <param name="promise">The promise to cancel.</param>
        /// <returns>Returns true if the promise was cancelled successfully. Returns false if the timer is not tracking
        /// the specified promise. </returns>
        bool Cancel(IPromise promise);
    }
}
