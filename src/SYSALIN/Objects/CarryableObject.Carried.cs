using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// The transform that is moved while the object is carried: the object's own.
        /// </summary>
        public Transform carriedTransform => transform;
    }
}
