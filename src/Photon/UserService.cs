using System.Collections.Generic;
using System.Threading.Tasks;
using PlatformAbstractionLayer;

/// <summary>
/// The users the local player blocked, by the hash of their user ID text.
/// </summary>
public static partial class UserService
{
    private static readonly HashSet<int> blocked = new HashSet<int>();

    /// <summary>
    /// Blocks or unblocks the user here and on the platform.
    /// </summary>
    public static Task SetBlocked(string userID, bool block)
    {
        if (block)
            blocked.Add(userID.GetHashCode());
        else
            blocked.Remove(userID.GetHashCode());
        return PALService.SetBlock(new BlockUser(block, new UserID(userID)));
    }

    public static Task<bool> IsPlayerBlockedGetResult(int userIDHash)
    {
        return Task.FromResult(blocked.Contains(userIDHash));
    }
}
