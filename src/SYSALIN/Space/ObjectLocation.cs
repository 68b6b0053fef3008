using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Where an object is: the places above it, found by their component.
    /// </summary>
    public readonly struct ObjectLocation
    {
        private readonly Transform at;

        public ObjectLocation(Transform at)
        {
            this.at = at;
        }

        /// <summary>
        /// The nearest component of the type on the object or above it; null when there is none.
        /// </summary>
        public T GetLocationByComponent<T>() where T : Component
        {
            return at != null ? at.GetComponentInParent<T>() : null;
        }
    }
}
