using System.Collections.Generic;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A component that holds several items of one kind and hands out all of them, so a socket
    /// can target each of them in turn.
    /// </summary>
    public interface ISafeCollection<T>
    {
        IEnumerable<T> EnumerateAll();
    }
}
