using UnityEngine;

namespace SYSALIN.Graphics
{
    public partial class MeshBend
    {
        /// <summary>
        /// Where the bend starts: its first point.
        /// </summary>
        public Transform start
        {
            get => PointA;
            set => PointA = value;
        }

        /// <summary>
        /// Where the bend ends: its second point.
        /// </summary>
        public Transform end
        {
            get => PointB;
            set => PointB = value;
        }

        /// <summary>
        /// How fast the beam is cut along its length; 0 keeps it whole.
        /// </summary>
        public float CutVelocity;
    }
}
