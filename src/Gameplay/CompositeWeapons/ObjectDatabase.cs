/*
 * A lazily created shared registry that maps string ids to Unity objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Items by their id: what the game registered, or nothing.
    /// </summary>
    public class ObjectDatabase
    {
        private static ObjectDatabase instance;

        public static ObjectDatabase Instance => instance ??= new ObjectDatabase();

        private readonly Dictionary<string, Object> objects = new Dictionary<string, Object>();

        public void Register(string id, Object item)
        {
            // Null or empty ids are ignored, and registering an id again replaces the earlier
            // object.
            if (!string.IsNullOrEmpty(id))
                objects[id] = item;
        }

        public Object GetObject(string id)
        {
            // A null or unknown id gives null instead of throwing.
            return id != null && objects.TryGetValue(id, out var item) ? item : null;
        }
    }
}
