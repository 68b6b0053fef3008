using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Keeps the objects that are joined into a larger assembly, and lets them go.
    /// </summary>
    public static class VoltronUtils
    {
        public static readonly HashSet<GameObject> Joined = new HashSet<GameObject>();

        /// <summary>
        /// Takes <paramref name="part"/> out of any assembly it was joined to.
        /// </summary>
        public static void Release(GameObject part)
        {
            Joined.Remove(part);
        }
    }
}
