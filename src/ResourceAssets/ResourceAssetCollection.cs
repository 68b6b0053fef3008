using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// The game's definitions by category: one collection per category, made on first request
    /// and kept, so every caller of a category shares one collection.
    /// </summary>
    public static class ResourceAssetCollection
    {
        public static readonly Dictionary<GDefCategory, IResourceAssetCollection> collection = new Dictionary<GDefCategory, IResourceAssetCollection>();

        /// <summary>
        /// The collection of the category, holding its T definitions; made on the first request.
        /// A category first asked for with another definition type gives null.
        /// </summary>
        public static ResourceAssetCollection<T> GetCollection<T>(GDefCategory category) where T : class, IResourceAsset
        {
            if (!collection.TryGetValue(category, out IResourceAssetCollection existing))
            {
                existing = new ResourceAssetCollection<T>(category);
                collection[category] = existing;
            }

            return existing as ResourceAssetCollection<T>;
        }

        /// <summary>
        /// The collection of the category as a container; null while nothing asked for it yet.
        /// </summary>
        public static IResourceAssetContainer GetCollection(GDefCategory category)
        {
            collection.TryGetValue(category, out IResourceAssetCollection existing);
            return existing as IResourceAssetContainer;
        }

        /// <summary>
        /// The definition with this id in the collection, when the collection holds definitions.
        /// </summary>
        public static IResourceAsset GetItem(this IResourceAssetCollection resourceCollection, GUIDUnion guid)
        {
            return (resourceCollection as IResourceAssetContainer)?.GetAsset(guid);
        }
    }
}
