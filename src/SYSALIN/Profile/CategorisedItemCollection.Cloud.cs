using System.Collections.Generic;
using Newtonsoft.Json;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The collection as the cloud keeps it: a list of item ids, each held as many times as the
    /// player has it, filed under the container that lists it.
    /// </summary>
    public partial class CategorisedItemCollection
    {
        /// <summary>
        /// Replaces the persistent items with the ids stored in the text (as ProfileJson writes
        /// them); session items are dropped.
        /// </summary>
        public void LoadJson(string json)
        {
            var ids = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<List<GUIDUnion>>(json);
            Reset(null, ids ?? new List<GUIDUnion>());
        }

        /// <summary>
        /// Whether the item is held in any category.
        /// </summary>
        public bool Contains(GUIDUnion item)
        {
            EnsureParts();
            return HasItem(item);
        }

        /// <summary>
        /// Adds count more of the item to the persistent part, under the container that lists it;
        /// a negative count takes as many away. An item no loaded container lists is not kept.
        /// </summary>
        public void Modify(GUIDUnion item, int count)
        {
            EnsureParts();
            IResourceAssetContainer container = ResourceAssetContainerBase.FindContainer(item);
            if (container == null)
            {
                Debug.LogWarning($"No loaded container lists item {item}; it is not kept.");
                return;
            }

            if (!persistentItemCollection.TryGetValue(container, out var list))
            {
                list = new List<GUIDUnion>();
                persistentItemCollection.Add(container, list);
            }

            for (int i = 0; i < count; i++)
            {
                list.Add(item);
            }
            for (int i = 0; i > count && list.Remove(item); i--)
            {
            }
        }

        /// <summary>
        /// Empties both parts, then holds one of each given item: under the given container, or
        /// with none given, under the container that lists each.
        /// </summary>
        public void Reset(IResourceAssetContainer container, IEnumerable<GUIDUnion> items)
        {
            persistentItemCollection = new Dictionary<IResourceAssetContainer, List<GUIDUnion>>();
            sessionItemCollection = new Dictionary<IResourceAssetContainer, List<GUIDUnion>>();
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                if (container == null)
                {
                    Modify(item, 1);
                    continue;
                }

                if (!persistentItemCollection.TryGetValue(container, out var list))
                {
                    list = new List<GUIDUnion>();
                    persistentItemCollection.Add(container, list);
                }
                list.Add(item);
            }
        }

        private void EnsureParts()
        {
            persistentItemCollection ??= new Dictionary<IResourceAssetContainer, List<GUIDUnion>>();
            sessionItemCollection ??= new Dictionary<IResourceAssetContainer, List<GUIDUnion>>();
        }
    }
}
