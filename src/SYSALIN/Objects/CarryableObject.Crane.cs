using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// True while a crane holds the object; a player who reaches for it takes it from the crane.
        /// </summary>
        public bool IsInCrane { get; set; }

        /// <summary>
        /// The component of the carrier that holds the object, or null while it lies loose.
        /// </summary>
        public Component AcquiredBy => carrier as Component;
    }
}
