/*
 * Serves the T definitions of one category by querying ResourceAssetRegistry.AllDefs<T>() afresh
 * on every call. There is no cache, so results always follow the registry's current contents and
 * order. GetItem is the lookup that the GUID-based members build on. GetGUIDAtIndex indexes a list
 * that GetItems rebuilds each time, so every lookup is linear in the number of definitions.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Profile;

namespace ResourceAssets
{
    /// <summary>
    /// The T definitions of one category, read live from the enabled containers.
    /// </summary>
    public class ResourceAssetCollection<T> : IResourceAssetCollection, IResourceAssetContainer, IEnumerable<T> where T : class, IResourceAsset
    {
        public readonly GDefCategory Category;

        public ResourceAssetCollection(GDefCategory category)
        {
            Category = category;
        }

        public CollectionEvents Events { get; } = new CollectionEvents();

        /// <summary>
        /// The definition with this id; null if none.
        /// </summary>
        public T GetItem(GUIDUnion guid)
        {
            // Linear scan in registry order; if two definitions share a GUID, the first one
            // reached is returned.
            foreach (T item in ResourceAssetRegistry.AllDefs<T>())
            {
                if (item.AssetGuid == guid)
                {
                    return item;
                }
            }

            return null;
        }

        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false)
        {
            List<GUIDUnion> guids = new List<GUIDUnion>();
            foreach (T item in ResourceAssetRegistry.AllDefs<T>())
            {
                guids.Add(item.AssetGuid);
            }

            return guids;
        }

        /// <summary>
        /// Definitions come from the containers, so they cannot be removed here.
        /// </summary>
        public void RemoveItem(GUIDUnion item)
        {
        }

        public bool HasAssetWithGuid(GUIDUnion guid) => GetItem(guid) != null;

        public IResourceAsset GetAsset(GUIDUnion guid) => GetItem(guid);

        /// <summary>
        /// Null both when no definition has the GUID and when the one found is not a
        /// ResourceAssetContainerEntry.
        /// </summary>
        public ResourceAssetContainerEntry GetAssetFromGuid(GUIDUnion guid) => GetItem(guid) as ResourceAssetContainerEntry;

        public GUIDUnion GetGUIDAtIndex(int index)
        {
            IReadOnlyList<GUIDUnion> guids = GetItems();
            // Out-of-range indexes give GUIDUnion.Empty instead of throwing: with three
            // definitions, index 3 or -1 returns Empty.
            return index >= 0 && index < guids.Count ? guids[index] : GUIDUnion.Empty;
        }

        public IEnumerator<T> GetEnumerator() => ResourceAssetRegistry.AllDefs<T>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
