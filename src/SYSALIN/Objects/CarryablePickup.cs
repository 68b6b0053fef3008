using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// How a carryable is picked up: the clickable object players use it through.
    /// </summary>
    public class CarryablePickup
    {
        public readonly PickupClickable Clickable;

        public CarryablePickup(GameObject clickable)
        {
            Clickable = new PickupClickable { Ref = clickable };
        }
    }
}
