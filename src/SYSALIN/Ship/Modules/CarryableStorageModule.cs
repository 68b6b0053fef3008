using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module that stores carryables in its sockets.
    /// </summary>
    public class CarryableStorageModule : CellModule
    {
        public List<CarryablesSocket> carryablesSockets => GetComponentsInChildren<CarryablesSocket>(true).ToList();

        /// <summary>
        /// Lets go of every stored carryable.
        /// </summary>
        public void DropAllStorages()
        {
            foreach (var socket in carryablesSockets)
            {
                if (socket.Payload != null)
                    socket.EjectCarryable(Vector3.zero);
            }
        }
    }
}
