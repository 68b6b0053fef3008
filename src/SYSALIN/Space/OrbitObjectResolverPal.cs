using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Finds the orbit object behind a space object: the object itself when it is one, else the
    /// orbit object it sits under (a carrier on a ship, a socket in a station).
    /// </summary>
    public class OrbitObjectResolverPal
    {
        public static OrbitObjectResolverPal Default { get; } = new OrbitObjectResolverPal();

        /// <summary>
        /// False when there is no space object, no orbit object behind it, or that one is destroyed.
        /// </summary>
        public bool TryResolveSpaceObject(IOrbitObject spaceObject, out OrbitObject orbitObject)
        {
            orbitObject = spaceObject as OrbitObject;
            if (orbitObject == null && spaceObject is Component component && component != null)
            {
                orbitObject = component.GetComponentInParent<OrbitObject>();
            }
            if (orbitObject == null || orbitObject.IsDestroyed)
            {
                orbitObject = null;
                return false;
            }
            return true;
        }
    }
}
