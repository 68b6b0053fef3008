using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Keeps the orbit objects a player's object follows in the session, and forgets those that
    /// leave it.
    /// </summary>
    public class SessionPlayerTrackerComponent : MonoBehaviour
    {
        public readonly List<OrbitObject> TrackedObjects = new List<OrbitObject>();

        public void SpaceObjectRemoved(OrbitObject orbitObject)
        {
            TrackedObjects.Remove(orbitObject);
        }
    }
}
