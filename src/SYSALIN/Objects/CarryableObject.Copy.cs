using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// Whether players may pick the object up.
        /// </summary>
        [SerializeField]
        public bool isCarryable = true;

        /// <summary>
        /// Whether a copy tool may make copies of the object.
        /// </summary>
        [SerializeField]
        public bool allowCopyGeneration;

        public bool IsCarryable => isCarryable;

        public bool AllowCopyGeneration => allowCopyGeneration;

        /// <summary>
        /// The layer carryables are on (the "Carryable" layer; Default when there is none).
        /// </summary>
        public static int CarryableMask
        {
            get
            {
                int layer = LayerMask.NameToLayer("Carryable");
                return layer >= 0 ? layer : 0;
            }
        }
    }
}
