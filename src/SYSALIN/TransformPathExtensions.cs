using System.Text;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Where a transform sits in the scene, as text.
    /// </summary>
    public static class TransformPathExtensions
    {
        /// <summary>
        /// The names from the scene root down to the transform, joined by '/'.
        /// </summary>
        public static string GetPath(this Transform transform)
        {
            if (transform == null)
                return string.Empty;
            var path = new StringBuilder(transform.name);
            for (var parent = transform.parent; parent != null; parent = parent.parent)
            {
                path.Insert(0, parent.name + "/");
            }
            return path.ToString();
        }
    }
}
