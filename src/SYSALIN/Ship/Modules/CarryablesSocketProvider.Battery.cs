using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The provider's sockets as a battery magazine sees them: which socket is in use and how
    /// much the held batteries still carry.
    /// </summary>
    public partial class CarryablesSocketProvider
    {
        /// <summary>
        /// The place of the first filled socket in Sockets, or -1 when none holds anything.
        /// </summary>
        public int CurrentSocketIndex => Sockets != null ? Sockets.IndexOf(CurrentSocketed) : -1;

        /// <summary>
        /// The resource held by <paramref name="objects"/>: each one's own container, or, for a
        /// socket, the container it holds.
        /// </summary>
        public static float GetTotalResources(List<GameObject> objects)
        {
            var total = 0f;
            if (objects == null) return total;
            foreach (var held in objects)
            {
                if (held == null) continue;
                var container = held.GetComponent<ResourceContainer>();
                if (container == null)
                {
                    var socket = held.GetComponent<CarryablesSocket>();
                    container = socket != null && socket.Payload != null ? socket.Payload.GetComponent<ResourceContainer>() : null;
                }
                if (container != null) total += container.Amount;
            }
            return total;
        }
    }
}
