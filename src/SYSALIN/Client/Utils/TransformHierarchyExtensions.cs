using UnityEngine;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Name lookups through a transform's whole hierarchy.
    /// </summary>
    public static class TransformHierarchyExtensions
    {
        /// <summary>
        /// The first transform named <paramref name="name"/> under <paramref name="root"/> (itself
        /// included), depth first; null when there is none.
        /// </summary>
        public static Transform FindInHeirarchy(this Transform root, string name)
        {
            if (root == null)
            {
                return null;
            }
            if (root.name == name)
            {
                return root;
            }
            for (int i = 0; i < root.childCount; i++)
            {
                Transform found = root.GetChild(i).FindInHeirarchy(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
