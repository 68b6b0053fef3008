using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// One inventory of a personal storage module: its sockets.
    /// </summary>
    public class FPSStorageInventory : MonoBehaviour
    {
        public List<CarryablesSocket> carryablesSockets => GetComponentsInChildren<CarryablesSocket>(true).ToList();
    }
}
