using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Marks an object whose distance to a point is watched: OriginTransform is where the distance
    /// is measured from.
    /// </summary>
    public class ShipDistanceObserver : MonoBehaviour
    {
        public Transform OriginTransform;
    }
}
