using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Finds objects by the tag components they carry.
    /// </summary>
    public static class GameObjectBehaviour
    {
        /// <summary>
        /// The components of every object that carries the tag component T.
        /// </summary>
        public static List<Component> GameObjectsWithTag<T>() where T : Component
        {
            var found = new List<Component>();
            foreach (var tag in UnityEngine.Object.FindObjectsOfType<T>())
            {
                found.AddRange(tag.GetComponents<Component>());
            }
            return found;
        }
    }
}
