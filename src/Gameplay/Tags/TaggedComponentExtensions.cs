using UnityEngine;

namespace Gameplay.Tags
{
    /// <summary>
    /// Looks for marker components on an object and its children.
    /// </summary>
    public static class TaggedComponentExtensions
    {
        /// <summary>
        /// The first T on the object or its children, or null when none carries one.
        /// </summary>
        public static T FirstTaggedWithAny<T>(this Component owner) where T : Component
        {
            return owner != null ? owner.GetComponentInChildren<T>() : null;
        }
    }
}
