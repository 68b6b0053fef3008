using System.Collections.Generic;

/// <summary>
/// Answers about the local player that many UI parts ask, kept in one place.
/// </summary>
public static class CachedPlayerQueries
{
    private static readonly List<GUIDUnion> unlockablePool = new List<GUIDUnion>();

    /// <summary>
    /// The items the local player can still unlock.
    /// </summary>
    public static List<GUIDUnion> GetUnlockablePool() => unlockablePool;

    public static void SetUnlockablePool(IEnumerable<GUIDUnion> items)
    {
        unlockablePool.Clear();
        unlockablePool.AddRange(items);
    }
}
