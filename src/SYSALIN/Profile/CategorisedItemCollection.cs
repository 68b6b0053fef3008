/*
 * Keeps item ids grouped by container in a persistent part and a session-only part, and answers
 * every query across both parts. AddItem refuses an id that the container already holds in either
 * part, and otherwise raises ItemAssigned. RemoveItem strips every copy from both parts and raises
 * ItemRemoved even when nothing was there. The readers build new lists, so editing a returned list
 * leaves the stored ones untouched; GetItems drops duplicates while AllItems keeps them.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;
using ResourceAssets;
using System.Runtime.CompilerServices;

namespace SYSALIN.Profile
{
    /// <summary>
    /// Holds item GUIDs per container in two parts: persistent items and session-only items. Both
    /// dictionaries are created with the collection, since every method reads them without a null
    /// check.
    /// </summary>
    public partial class CategorisedItemCollection : ICategorisedCollection, IResourceAssetCollection
    {
        public Dictionary<IResourceAssetContainer, List<GUIDUnion>> persistentItemCollection = new();
        public Dictionary<IResourceAssetContainer, List<GUIDUnion>> sessionItemCollection = new();

        public CollectionEvents Events
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        } = new CollectionEvents();


        #region Mutating Operations

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddItem(IResourceAssetContainer container, GUIDUnion asset, bool persistant = true)
        {
            // Because HasItem looks at both parts, an id held as session-only under this container
            // isn't added again as persistent, nor the reverse; no event fires then.
            if (!HasItem(container, asset))
            {
                var dictToAddTo = persistant ? persistentItemCollection : sessionItemCollection;
                if (!dictToAddTo.ContainsKey(container))
                {
                    // A container's list is created with its first item.
                    dictToAddTo.Add(container, new List<GUIDUnion>());
                }

                dictToAddTo[container].Add(asset);
                Events.Notification(ResourceAssetCollectionEvents.ItemAssigned, null, asset);
            }
        }

        /// <summary>
        /// Removes the item from the player profile item collection, if present.
        /// This also removes any session-persistant equivalnets of the item.
        /// </summary>
        /// <param name="container">The container to remove the item from</param>
        /// <param name="asset">The asset to remove</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveItem(IResourceAssetContainer container, GUIDUnion asset)
        {
            // List.Remove drops one occurrence per call, so the loop repeats until the container
            // holds no copy.
            while (persistentItemCollection.ContainsKey(container) && persistentItemCollection[container].Contains(asset))
            {
                persistentItemCollection[container].Remove(asset);
            }
            while (sessionItemCollection.ContainsKey(container) && sessionItemCollection[container].Contains(asset))
            {
                sessionItemCollection[container].Remove(asset);
            }

            // Raised after both parts are checked, whether or not anything was removed.
            Events.Notification(ResourceAssetCollectionEvents.ItemRemoved, null, asset);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasItem(GUIDUnion guid)
        {
            // True when any container in either part holds the id, whatever the container.
            bool InnerCheck(System.Collections.Generic.Dictionary<IResourceAssetContainer, System.Collections.Generic.List<GUIDUnion>> dictToCheck)
            {
                foreach (var cat in dictToCheck.Values)
                {
                    if (cat.Contains(guid))
                    {
                        return true;
                    }
                }
                return false;
            }

            return InnerCheck(persistentItemCollection) ||
                    InnerCheck(sessionItemCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasItem(IResourceAssetContainer container, GUIDUnion guid)
        {
            // Checks only this container's lists; the same id held under another container doesn't
            // count.
            return (persistentItemCollection.ContainsKey(container) && persistentItemCollection[container].Contains(guid)) ||
                    (sessionItemCollection.ContainsKey(container) && sessionItemCollection[container].Contains(guid));
        }

        /// <summary>
        /// Whether the item is held under any container of that unlock category.
        /// </summary>
        public bool HasItem(IUnlockableDataContainer.EUnlockCategory category, GUIDUnion guid)
        {
            bool InnerCheck(Dictionary<IResourceAssetContainer, List<GUIDUnion>> dictToCheck)
            {
                foreach (var entry in dictToCheck)
                {
                    // Containers that aren't IUnlockableDataContainer never match, so items held
                    // under them are invisible to this overload.
                    if (entry.Key is IUnlockableDataContainer unlockable && unlockable.Category == category && entry.Value.Contains(guid))
                    {
                        return true;
                    }
                }
                return false;
            }

            return InnerCheck(persistentItemCollection) || InnerCheck(sessionItemCollection);
        }

        #endregion

        #region Access Operations


        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<GUIDUnion> GetItemsInCategory(IResourceAssetContainer container, bool onlyPersistent = false)
        {
            // Persistent items come first, then session items unless onlyPersistent is set; an
            // unknown container gives an empty list.
            List<GUIDUnion> acc = new();

            if (persistentItemCollection.ContainsKey(container))
            {
                acc.AddRange(persistentItemCollection[container]);
            }

            if (!onlyPersistent && sessionItemCollection.ContainsKey(container))
            {
                acc.AddRange(sessionItemCollection[container]);
            }
            return acc;

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false)
        {
            List<GUIDUnion> unionizedCategories = new();
            // Containers with persistent entries are visited first, then session-only containers
            // unless persistentOnly is set.
            var categories = new List<IResourceAssetContainer>(persistentItemCollection.Keys);
            if (!persistentOnly)
            {
                foreach (var sessionCategory in sessionItemCollection.Keys)
                {
                    if (!persistentItemCollection.ContainsKey(sessionCategory))
                    {
                        categories.Add(sessionCategory);
                    }
                }
            }
            foreach (var category in categories)
            {
                var relevantCategory = GetItemsInCategory(category, persistentOnly);

                for (int i = 0; i < relevantCategory.Count; ++i)
                {
                    // The Contains check removes duplicates across containers and keeps first-seen
                    // order: persistent A = [x, y] and session B = [y, z] give [x, y, z]. Each
                    // check is a linear scan.
                    if (!unionizedCategories.Contains(relevantCategory[i]))
                    {
                        unionizedCategories.Add(relevantCategory[i]);
                    }
                }
            }


            return unionizedCategories;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<GUIDUnion> AllItems(bool persistentOnly = false)
        {
            // Nothing is deduplicated here: the same example gives [x, y, y, z].
            List<GUIDUnion> acc = new();

            foreach(var cat in persistentItemCollection.Values)
            {
                acc.AddRange(cat);
            }
            if (!persistentOnly)
            {
                foreach(var cat in sessionItemCollection.Values)
                {
                    acc.AddRange(cat);
                }
            }
            return acc;
        }

        #endregion
        #region Legacy Defunct Operations


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCategory(IResourceAssetContainer container, List<GUIDUnion> items)
        {
            // Each item goes through AddItem into the persistent part, so items already held are
            // skipped and each new one raises ItemAssigned. Items already in the container are not
            // cleared.
            foreach (var item in items)
            {
                AddItem(container, item, true);
            }
        }

        #endregion
        #region Convenience Operations
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveItem(GUIDUnion item)
        {
            // Containers from both parts are visited, each once.
            foreach (var category in persistentItemCollection.Keys)
            {
                // Each call raises ItemRemoved, so one removal notifies once per visited
                // container. The calls change only the lists, not the dictionaries' keys, so this
                // key enumeration stays valid.
                RemoveItem(category, item);
            }
            foreach (var category in sessionItemCollection.Keys)
            {
                // Skipping containers already visited in the persistent part avoids a second call
                // and a second event for them.
                if (!persistentItemCollection.ContainsKey(category))
                {
                    RemoveItem(category, item);
                }
            }
        }
        #endregion

    }
}
