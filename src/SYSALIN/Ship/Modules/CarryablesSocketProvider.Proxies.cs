using System.Collections.Generic;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Ship.Modules
{
    public partial class CarryablesSocketProvider
    {
        /// <summary>
        /// A proxy for each of the provider's own sockets, telling its listeners when a payload
        /// arrives in or leaves that socket.
        /// </summary>
        public List<SocketCallbackProxy> FindSocketsInSelf()
        {
            var proxies = new List<SocketCallbackProxy>();
            if (Sockets == null)
            {
                return proxies;
            }
            foreach (var socket in Sockets)
            {
                if (socket == null)
                {
                    continue;
                }
                var proxy = new SocketCallbackProxy { socket = socket };
                socket.OnAcquireCarryable += proxy.OnAcquireCarryablePassthrough;
                socket.OnRemoveCarryable += proxy.OnRemoveCarryablePassthrough;
                proxies.Add(proxy);
            }
            return proxies;
        }
    }
}
