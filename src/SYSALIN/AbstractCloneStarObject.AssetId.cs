namespace SYSALIN
{
    public abstract partial class AbstractCloneStarObject
    {
        /// <summary>
        /// The id of the asset the object was made from, as text.
        /// </summary>
        public string AssetId => assetGuid.ToString();
    }
}
