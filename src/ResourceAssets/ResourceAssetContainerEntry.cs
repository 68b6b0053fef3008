using System;

namespace ResourceAssets
{
    /// <summary>
    /// One entry of a container, whatever its kind of asset.
    /// </summary>
    [Serializable]
    public abstract class ResourceAssetContainerEntry : IResourceAsset
    {
        /// <summary>The asset, whatever its type.</summary>
        public abstract UnityEngine.Object AssetObject { get; }

        UnityEngine.Object IResourceAsset.Asset => AssetObject;

        public abstract GUIDUnion AssetGuid { get; }
    }
}
