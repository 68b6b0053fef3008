using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// How many units the carryable counts for: a resource container its whole units of
        /// resource, any other carryable one.
        /// </summary>
        public int Amount => this is SYSALIN.Ship.Object.ResourceContainer container ? Mathf.FloorToInt(container.Amount) : 1;
    }
}
