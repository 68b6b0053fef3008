using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object that is hostile: the object it is hostile towards.
    /// </summary>
    public class Aggressive : MonoBehaviour
    {
        public SYSALIN.Space.OrbitObject AssociatedHostileOrbitObject;
    }
}
