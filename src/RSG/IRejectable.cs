using System;

namespace RSG {
    /// <summary>
    /// Represents an entity that could be rejected.
    /// </summary>
    public interface IRejectable {
        /// <summary>
        /// Rejects the promise with the provided exception.
        /// </summary>
        /// <param name="ex">The exception with which to reject the promise.</param>
        /// <exception cref="System.InvalidOperationException">Thrown if the promise has already been resolved or rejected.</exception>
        void Reject(Exception ex);
    }
}
