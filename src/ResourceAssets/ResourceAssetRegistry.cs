using System;
using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// Every def of the enabled containers, by kind.
    /// </summary>
    public static partial class ResourceAssetRegistry
    {
        /// <summary>The defs of type T in every enabled container, in container order.</summary>
        public static IEnumerable<T> AllDefs<T>()
        {
            foreach (ResourceAssetContainerBase container in ResourceAssetContainerBase.LoadedContainers)
            {
                foreach (IResourceAsset asset in container.AllAssets)
                {
                    if (asset is T def)
                    {
                        yield return def;
                    }
                }
            }
        }

        /// <summary>The defs of the given type (or derived from it) in every enabled container.</summary>
        public static IEnumerable<IResourceAsset> All(Type defType)
        {
            foreach (ResourceAssetContainerBase container in ResourceAssetContainerBase.LoadedContainers)
            {
                foreach (IResourceAsset asset in container.AllAssets)
                {
                    if (asset != null && defType.IsInstanceOfType(asset))
                    {
                        yield return asset;
                    }
                }
            }
        }
    }
}
