using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// A place relative to a star system's star.
    /// </summary>
    public readonly struct StarSystemPosition
    {
        public readonly Vector3 Offset;

        public StarSystemPosition(Vector3 offset)
        {
            Offset = offset;
        }

        /// <summary>
        /// How far from the star.
        /// </summary>
        public float Distance => Offset.magnitude;
    }
}
