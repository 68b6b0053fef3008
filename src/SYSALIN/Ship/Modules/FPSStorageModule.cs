using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module of personal storages, each an inventory of sockets.
    /// </summary>
    public class FPSStorageModule : CellModule
    {
        public IEnumerable<FPSStorageInventory> GetInventories() => GetComponentsInChildren<FPSStorageInventory>(true);

        /// <summary>
        /// Lets go of everything in every inventory.
        /// </summary>
        public void DropAllFPSStorages()
        {
            foreach (var inventory in GetInventories())
            {
                foreach (var socket in inventory.carryablesSockets)
                {
                    if (socket.Payload != null)
                        socket.EjectCarryable(Vector3.zero);
                }
            }
        }
    }
}
