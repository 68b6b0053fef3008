namespace ResourceAssets
{
    public partial class ResourceAssetRef
    {
        /// <summary>
        /// The referenced asset as a T, from what this machine has loaded; null when it has none.
        /// </summary>
        public T FetchAssetReferenceLocal<T>() where T : UnityEngine.Object
        {
            return GetResourceAsset<T>();
        }
    }
}
