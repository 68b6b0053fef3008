using UnityEngine;

namespace SYSALIN.Space
{
    public partial class OrbitLogic
    {
        /// <summary>
        /// The gap between the two objects' surfaces: the distance between their centres less both
        /// radii, never below zero. Infinity when there is no other object.
        /// </summary>
        public float DistanceWithRadius(OrbitLogic other)
        {
            if (other == null || other._owner == null)
            {
                return float.PositiveInfinity;
            }

            float centres = Vector3.Distance(ObjectPosition, other.ObjectPosition);
            return Mathf.Max(0f, centres - _owner.Radius - other._owner.Radius);
        }
    }
}
