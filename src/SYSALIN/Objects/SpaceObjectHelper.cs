using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Walks the objects of a space object.
    /// </summary>
    public static class SpaceObjectHelper
    {
        /// <summary>
        /// The T components on the object and under it, inactive ones too; none without an object.
        /// </summary>
        public static IEnumerable<T> EnumerateFilterFast<T>(OrbitObject root)
        {
            if (root == null)
                return new T[0];
            return root.GetComponentsInChildren<T>(true);
        }
    }
}
