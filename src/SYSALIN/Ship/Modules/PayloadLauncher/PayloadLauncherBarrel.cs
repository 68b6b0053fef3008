using System.Collections.Generic;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    /// <summary>
    /// A launcher's barrel and the item-slot handlers that feed it.
    /// </summary>
    public class PayloadLauncherBarrel : MonoBehaviour
    {
        public List<PostmanPatCarryableHandler> CarryableHandlers = new List<PostmanPatCarryableHandler>();
    }
}
