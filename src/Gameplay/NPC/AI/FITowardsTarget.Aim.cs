using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class FITowardsTarget
    {
        /// <summary>
        /// The point to head and face at: setting it aims both the near and the far target there.
        /// </summary>
        public Vector3 DirectionOfTarget3D
        {
            get => FarTarget;
            set
            {
                NearTarget = value;
                FarTarget = value;
            }
        }

        /// <summary>
        /// The point the instruction moves the craft to next.
        /// </summary>
        public Vector3 RelativePosition => NearTarget;
    }
}
