using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A hull whose look can change: it holds the visual hull assigned to it, under which the
    /// ship's shelves and sockets sit.
    /// </summary>
    public class DynamicHull : MonoBehaviour
    {
        public GameObject AssignedVisualHull;
    }
}
