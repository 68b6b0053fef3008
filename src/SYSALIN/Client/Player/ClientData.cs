using ResourceAssets;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// Client-side lookups of loaded assets by GUID.
    /// </summary>
    public static class ClientData
    {
        /// <summary>
        /// Finds the asset, or else the container, with the GUID when it is a T; false for an empty
        /// or unknown GUID.
        /// </summary>
        public static bool iGetPointer<T>(GUIDUnion guid, out T result) where T : class
        {
            result = null;
            if (guid.IsEmpty)
                return false;
            if (ResourceAssetContainerBase.FindAsset(guid) is T asset)
                result = asset;
            else if (ResourceAssetContainerBase.FindContainer(guid) is T container)
                result = container;
            return result != null;
        }
    }
}
