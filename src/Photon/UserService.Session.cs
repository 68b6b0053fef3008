using System.Collections.Generic;
using PlatformAbstractionLayer;

public static partial class UserService
{
    /// <summary>
    /// The local user as the platform shows them to friends; SetDirty marks their presence for
    /// publishing again.
    /// </summary>
    public static readonly User LocalUserPlatform = new User();

    /// <summary>
    /// The server the local user joined their current session on; empty when none.
    /// </summary>
    public static string CurrentServerInJoinSession = string.Empty;

    /// <summary>
    /// False once the local user went offline, until they are set online again.
    /// </summary>
    public static bool UserOnline { get; private set; } = true;

    /// <summary>
    /// The other users this client looked up, by their platform id.
    /// </summary>
    public static readonly Dictionary<UserID, User> LocalCachedUsers = new Dictionary<UserID, User>();

    public static void SetUserOffline() => UserOnline = false;

    public static void ClearLocalCachedUsers() => LocalCachedUsers.Clear();
}
