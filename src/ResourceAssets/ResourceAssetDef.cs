using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// One entry of a container: the asset and the id it is listed under.
    /// </summary>
    [Serializable]
    public partial class ResourceAssetDef<T> : ResourceAssetContainerEntry where T : UnityEngine.Object
    {
        [SerializeField] public GUIDUnion assetGuid;
        [SerializeField] public T resource;

        public GUIDUnion GUID
        {
            get => assetGuid;
            set => assetGuid = value;
        }

        public override GUIDUnion AssetGuid => assetGuid;

        public GUIDUnion Guid => assetGuid;

        public GUIDUnion AssetGUID => assetGuid;

        public T Asset => resource;

        public override UnityEngine.Object AssetObject => resource;

        /// <summary>The asset's object name, or empty while it has none.</summary>
        public string DisplayName => resource != null ? resource.name : string.Empty;

        public override string ToString() => $"{typeof(T).Name} {assetGuid} ({DisplayName})";
    }
}
