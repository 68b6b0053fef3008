using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Behaviours (components) attached to an orbit object.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The object's behaviour of type T, or null when it has none.
        /// </summary>
        public T GetBehaviour<T>() where T : Component
        {
            return GetComponent<T>();
        }
    }
}
