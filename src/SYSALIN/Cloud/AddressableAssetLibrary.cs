using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Cloud
{
    /// <summary>
    /// The libraries of assets the game registers at start; the collections library lists the
    /// items that belong to each named cloud item collection.
    /// </summary>
    public static class AddressableAssetLibrary
    {
        public static readonly CollectionsLibrary CollectionsLibrary = new CollectionsLibrary();
    }

    /// <summary>
    /// The registered item containers, each naming the cloud collection its item belongs to.
    /// </summary>
    public class CollectionsLibrary
    {
        public readonly List<CollectionAssetContainer> AssetContainers = new List<CollectionAssetContainer>();
    }

    /// <summary>
    /// One item of a cloud item collection: the item's id and the collection's name.
    /// </summary>
    public class CollectionAssetContainer
    {
        public string CollectionPlayfabName;
        public GUIDUnion AssetGuid;

        public GUIDUnion GetAssetGuid()
        {
            return AssetGuid;
        }
    }
}
