using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public abstract partial class AbstractShipStatusEvent
    {
        /// <summary>
        /// What the event watches in place of its own module.
        /// </summary>
        [SerializeField] public ShipStatusEventReplacement triggerToCheck;
    }
}
