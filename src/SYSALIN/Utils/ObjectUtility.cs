using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Scene object lookups that report whether anything was found.
    /// </summary>
    public static class ObjectUtility
    {
        /// <summary>
        /// The first active object of type T in the loaded scenes; false when there is none.
        /// </summary>
        public static bool FindFirstObject<T>(out T found) where T : UnityEngine.Object
        {
            found = UnityEngine.Object.FindObjectOfType<T>();
            return found != null;
        }
    }
}
