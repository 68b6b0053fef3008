namespace ResourceAssets
{
    public partial class ShipLoadoutDataDef
    {
        /// <summary>
        /// True for a loadout that exists, as for the engine's objects.
        /// </summary>
        public static implicit operator bool(ShipLoadoutDataDef loadout)
        {
            return !ReferenceEquals(loadout, null);
        }
    }
}
