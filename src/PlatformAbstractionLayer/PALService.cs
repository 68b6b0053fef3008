using System.Collections.Generic;
using System.Threading.Tasks;

namespace PlatformAbstractionLayer
{
    /// <summary>
    /// The platform abstraction layer's services: here the platform's block list, kept on this
    /// machine.
    /// </summary>
    public static class PALService
    {
        private static readonly HashSet<UserID> _blocked = new HashSet<UserID>();

        public static Task SetBlock(BlockUser request)
        {
            if (request.Block)
            {
                _blocked.Add(request.User);
            }
            else
            {
                _blocked.Remove(request.User);
            }

            return Task.CompletedTask;
        }

        public static bool IsBlocked(UserID user) => _blocked.Contains(user);
    }
}
