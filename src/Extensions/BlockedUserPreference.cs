namespace Extensions
{
    using System;
    using System.Threading.Tasks;
    using PlatformAbstractionLayer;

    /// <summary>
    /// The local player's block list as the nickname lookups ask it: through the platform
    /// abstraction layer's list on this machine.
    /// </summary>
    public class BlockedUserPreference
    {
        public static BlockedUserPreference instance { get; } = new BlockedUserPreference();

        /// <summary>
        /// Hands whether the user is blocked to the callback as a finished task; a missing id
        /// counts as blocked.
        /// </summary>
        public void IsBlockedStrict(string userId, Action<Task<bool>> callback)
        {
            bool blocked = string.IsNullOrEmpty(userId) || PALService.IsBlocked(new UserID(userId));
            callback?.Invoke(Task.FromResult(blocked));
        }
    }
}
