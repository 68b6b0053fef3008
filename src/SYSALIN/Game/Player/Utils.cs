using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Small helpers on the scene hierarchy.
    /// </summary>
    public static class utils
    {
        /// <summary>
        /// The names from below root down to target joined by the separator, e.g. "Ship/Deck/Seat";
        /// the target's own name alone when root is not above it.
        /// </summary>
        public static string GetComponentPath(Transform target, Transform root, string separator)
        {
            if (target == null)
            {
                return string.Empty;
            }
            var names = new List<string>();
            for (var t = target; t != null && t != root; t = t.parent)
            {
                names.Insert(0, t.name);
            }
            return string.Join(separator, names);
        }
    }
}
