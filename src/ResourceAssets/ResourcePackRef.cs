using System;
using System.Collections.Generic;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// The one settings asset of each kind that the game's resource pack holds. An asset kind
    /// that nothing registered is made empty on first use and kept.
    /// </summary>
    public static class ResourcePackRef
    {
        /// <summary>
        /// Hands out the pack's asset of one kind.
        /// </summary>
        public class Entry<T> where T : ScriptableObject
        {
            public T Data;
        }

        private static readonly Dictionary<Type, object> entries = new Dictionary<Type, object>();

        public static void Register<T>(T data) where T : ScriptableObject
        {
            entries[typeof(T)] = new Entry<T> { Data = data };
        }

        public static Entry<T> GetResourceRef<T>() where T : ScriptableObject
        {
            if (entries.TryGetValue(typeof(T), out var entry) && entry is Entry<T> typed && typed.Data != null)
                return typed;

            var created = new Entry<T> { Data = ScriptableObject.CreateInstance<T>() };
            entries[typeof(T)] = created;
            return created;
        }
    }
}
