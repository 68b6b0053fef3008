namespace ResourceAssets
{
    /// <summary>
    /// ResourceAssetRef's asset whatever its type.
    /// </summary>
    public partial class ResourceAssetRef
    {
        /// <summary>
        /// The asset this refers to; null if none.
        /// </summary>
        public UnityEngine.Object GetResourceAsset()
        {
            return GetAsset()?.Asset;
        }
    }
}
