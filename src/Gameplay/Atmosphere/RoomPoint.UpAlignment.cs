using UnityEngine;

namespace Gameplay.Atmosphere
{
    public partial class RoomPoint
    {
        /// <summary>
        /// The room's up, for aligning a camera or a character inside it.
        /// </summary>
        public Vector3 UpAlignmentVec => transform.up;
    }
}
