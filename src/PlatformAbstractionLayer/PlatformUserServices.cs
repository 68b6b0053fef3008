using System.Collections.Generic;
using System.Threading.Tasks;

namespace PlatformAbstractionLayer
{
    /// <summary>
    /// One platform's services as the game reaches them: its local player and its users by ID.
    /// Users this machine knows are the platform friends; any other ID answers a user with that ID
    /// and no name.
    /// </summary>
    public class PlatformUserServices
    {
        public readonly Platform Platform;

        public PlatformUserServices(Platform platform)
        {
            Platform = platform;
        }

        public PlatformPlayer GetPlatformPlayer()
        {
            return PlatformPlayer.Local;
        }

        public Task<User> GetUserFromUserID(string userID)
        {
            foreach (User friend in PlatformFriends.GetAll())
            {
                if (friend.UserID.ToString() == userID)
                {
                    return Task.FromResult(friend);
                }
            }

            return Task.FromResult(new User { Name = string.Empty, UserID = new UserID(userID) });
        }
    }

    /// <summary>
    /// Reaches a platform's services from its Platform value; one PlatformUserServices per platform.
    /// </summary>
    public static class PlatformExtensions
    {
        private static readonly Dictionary<Platform, PlatformUserServices> _services = new Dictionary<Platform, PlatformUserServices>();

        public static PlatformUserServices GetPlatformService(this Platform platform)
        {
            if (!_services.TryGetValue(platform, out PlatformUserServices services))
            {
                services = new PlatformUserServices(platform);
                _services[platform] = services;
            }

            return services;
        }
    }
}
