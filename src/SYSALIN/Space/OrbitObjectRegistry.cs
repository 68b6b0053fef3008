using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The orbit objects alive in the loaded scenes.
    /// </summary>
    public static class OrbitObjectRegistry
    {
        public static IEnumerable<OrbitObject> SpaceObjects => UnityEngine.Object.FindObjectsOfType<OrbitObject>();
    }
}
