using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Finds a component of an object or its children once and hands the same one back after.
    /// </summary>
    public class ComponentCache
    {
        public readonly GameObject owner;
        public readonly Dictionary<Type, object> cache = new Dictionary<Type, object>();

        public ComponentCache(GameObject owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The component of type T, or null when the object has none (a miss is looked up again).
        /// </summary>
        public T Get<T>() where T : class
        {
            if (cache.TryGetValue(typeof(T), out var found) && found is T known && !(known is UnityEngine.Object o && o == null))
            {
                return known;
            }
            T component = owner != null ? owner.GetComponentInChildren<T>(true) : null;
            if (component != null)
            {
                cache[typeof(T)] = component;
            }
            return component;
        }
    }
}
