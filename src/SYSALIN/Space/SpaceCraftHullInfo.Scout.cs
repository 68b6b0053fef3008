using UnityEngine;

namespace SYSALIN.Space
{
    public partial class SpaceCraftHullInfo
    {
        /// <summary>
        /// The way the hull's nose points.
        /// </summary>
        public Vector3 Forward => _craft != null ? _craft.transform.forward : Vector3.forward;

        /// <summary>
        /// The craft whose body the hull is (its Radius is the hull's).
        /// </summary>
        public SpaceCraft Hull => _craft;
    }
}
