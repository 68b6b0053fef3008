using System.Collections.Generic;

namespace UI.AimAssist
{
    /// <summary>
    /// The project's collection check (SYSALIN.NullOrEmptyExtensions) for the aim-assist UI,
    /// which does not import SYSALIN (its Debug would clash with the engine's).
    /// </summary>
    public static class NullOrEmptyExtensions
    {
        public static bool IsNullOrEmpty<T>(this ICollection<T> collection) => SYSALIN.NullOrEmptyExtensions.IsNullOrEmpty(collection);
    }
}
