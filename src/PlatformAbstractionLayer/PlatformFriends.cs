using System.Collections.Generic;

namespace PlatformAbstractionLayer
{
    /// <summary>
    /// The local user's friends on the platform; offline there are none until some are added.
    /// </summary>
    public static class PlatformFriends
    {
        public static readonly List<User> Friends = new List<User>();

        public static User[] GetAll()
        {
            return Friends.ToArray();
        }
    }
}
