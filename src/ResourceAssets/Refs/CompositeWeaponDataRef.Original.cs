namespace ResourceAssets
{
    public partial class CompositeWeaponDataRef
    {
        /// <summary>
        /// The id of the weapon this data was made from.
        /// </summary>
        public GUIDUnion OriginalGUID;
    }
}
