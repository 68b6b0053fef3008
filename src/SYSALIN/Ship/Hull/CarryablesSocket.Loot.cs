using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    public partial class CarryablesSocket
    {
        /// <summary>
        /// Whether the socket keeps what it holds from being taken out.
        /// </summary>
        public bool locked
        {
            get => IsTakerBlocked;
            set => IsTakerBlocked = value;
        }

        /// <summary>
        /// The scale given to what the socket holds; none keeps the held object's own scale.
        /// </summary>
        [SerializeField]
        public Vector3? socketScale;
    }
}
