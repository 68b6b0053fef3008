using System.Collections.Generic;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// The data asset that lists one kind of resource asset. Every container that is enabled puts
    /// its entries in one shared table, through which an id finds its asset whatever its kind.
    /// </summary>
    public abstract class ResourceAssetContainerBase : ScriptableObject, IResourceAssetContainer
    {
        private static readonly Dictionary<GUIDUnion, IResourceAsset> Registry = new Dictionary<GUIDUnion, IResourceAsset>();
        private static readonly List<ResourceAssetContainerBase> Loaded = new List<ResourceAssetContainerBase>();

        /// <summary>The containers enabled so far.</summary>
        public static IReadOnlyList<ResourceAssetContainerBase> LoadedContainers => Loaded;

        /// <summary>The entry with this id in any enabled container; null if none.</summary>
        public static IResourceAsset FindAsset(GUIDUnion guid)
        {
            return Registry.TryGetValue(guid, out IResourceAsset asset) ? asset : null;
        }

        /// <summary>The container that lists the entry with this id; null if none.</summary>
        public static ResourceAssetContainerBase FindContainer(GUIDUnion guid)
        {
            foreach (ResourceAssetContainerBase container in Loaded)
            {
                if (container.HasAssetWithGuid(guid))
                {
                    return container;
                }
            }

            return null;
        }

        /// <summary>The id under which an enabled container lists this object; Empty if none.</summary>
        public static GUIDUnion FindGuid(Object obj)
        {
            if (obj is ISelfReferencingResourceAsset self && !self.ContainerGuid.IsEmpty)
            {
                return self.ContainerGuid;
            }

            foreach (KeyValuePair<GUIDUnion, IResourceAsset> entry in Registry)
            {
                if (entry.Value.Asset == obj)
                {
                    return entry.Key;
                }
            }

            return GUIDUnion.Empty;
        }

        /// <summary>Every entry of this container.</summary>
        public abstract IEnumerable<IResourceAsset> AllAssets { get; }

        public abstract bool HasAssetWithGuid(GUIDUnion guid);

        public abstract IResourceAsset GetAsset(GUIDUnion guid);

        /// <summary>The entry with this id; null if none.</summary>
        public ResourceAssetContainerEntry GetAssetFromGuid(GUIDUnion guid) => GetAsset(guid) as ResourceAssetContainerEntry;

        /// <summary>Adds an entry for the object; false if it is not of this container's kind or already listed.</summary>
        public abstract bool TryRegisterAsset(Object targetObject);

        /// <summary>Reports, as an assertion, a value outside min..max (both included); true when inside.</summary>
        protected static bool AssertRangeInclusive(int value, int min, int max, string context)
        {
            if (value < min || value > max)
            {
                Debug.LogError($"{context}: {value} is outside {min}..{max}");
                return false;
            }

            return true;
        }

        protected static void Publish(IResourceAsset asset)
        {
            if (asset != null && !asset.AssetGuid.IsEmpty)
            {
                Registry[asset.AssetGuid] = asset;
            }
        }

        protected static void Withdraw(IResourceAsset asset)
        {
            if (asset != null && Registry.TryGetValue(asset.AssetGuid, out IResourceAsset listed) && ReferenceEquals(listed, asset))
            {
                Registry.Remove(asset.AssetGuid);
            }
        }

        public virtual void OnEnable()
        {
            if (!Loaded.Contains(this))
            {
                Loaded.Add(this);
            }

            foreach (IResourceAsset asset in AllAssets)
            {
                Publish(asset);
            }

            OnContainerInstanceLoaded();
        }

        /// <summary>Called once the container is enabled and its entries are findable.</summary>
        public virtual void OnContainerInstanceLoaded()
        {
        }

        public virtual void OnDisable()
        {
            Loaded.Remove(this);
            foreach (IResourceAsset asset in AllAssets)
            {
                Withdraw(asset);
            }
        }
    }
}
