using System.Collections.Generic;
using UnityEngine;

namespace Client.Player.Interactions
{
    /// <summary>
    /// Item prefabs by GUID, as they registered.
    /// </summary>
    public static class ItemManager
    {
        private static readonly Dictionary<GUIDUnion, Component> items = new Dictionary<GUIDUnion, Component>();

        public static void Register(GUIDUnion guid, Component item)
        {
            if (item != null)
                items[guid] = item;
        }

        /// <summary>
        /// The T on the item registered under the GUID, or null.
        /// </summary>
        public static T GetItem<T>(GUIDUnion guid) where T : Component
        {
            if (!items.TryGetValue(guid, out var item) || item == null)
                return null;

            return item as T ?? item.GetComponent<T>();
        }
    }
}
