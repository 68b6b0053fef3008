using ResourceAssets;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// Client-side lookups of loaded assets by GUID.
    /// </summary>
    public static class ClientData
    {
        /// <summary>
        /// Finds the listed entry, or the asset it lists, or else the container, with the GUID when it
        /// is a T; false for an empty or unknown GUID.
        /// </summary>
        public static bool iGetPointer<T>(GUIDUnion guid, out T result) where T : class
        {
            result = null;
            if (guid.IsEmpty)
                return false;
            IResourceAsset listed = ResourceAssetContainerBase.FindAsset(guid);
            if (listed is T asset)
                result = asset;
            else if (listed?.Asset is T listedAsset)
                result = listedAsset;
            else if (ResourceAssetContainerBase.FindContainer(guid) is T container)
                result = container;
            return result != null;
        }
    }
}
