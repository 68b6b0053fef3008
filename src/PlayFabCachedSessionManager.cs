using System.Collections.Generic;

/// <summary>
/// Keeps the data cached from PlayFab, one cache per data type, and hands each out by its type.
/// </summary>
public class PlayFabCachedSessionManager
{
    public enum AStarDataType
    {
        Session
    }

    public static PlayFabCachedSessionManager instance = new PlayFabCachedSessionManager();

    public readonly Dictionary<AStarDataType, object> Caches = new Dictionary<AStarDataType, object>()
    {
        { AStarDataType.Session, new SessionCache() }
    };

    /// <summary>
    /// The cache kept for the type, or null when none is kept.
    /// </summary>
    public object GetCache(AStarDataType type)
    {
        return Caches.TryGetValue(type, out var cache) ? cache : null;
    }
}

/// <summary>
/// The cached session: the players in it.
/// </summary>
public class SessionCache
{
    public List<SessionPlayer> players = new List<SessionPlayer>();
}

/// <summary>
/// A player of the cached session, known by PlayFab ID.
/// </summary>
public class SessionPlayer
{
    public string PlayFabID;
}
