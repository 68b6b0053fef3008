using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// Checks on collections.
    /// </summary>
    public static class NullOrEmptyExtensions
    {
        /// <summary>
        /// True for no collection or an empty one.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this ICollection<T> collection) => collection == null || collection.Count == 0;
    }
}
