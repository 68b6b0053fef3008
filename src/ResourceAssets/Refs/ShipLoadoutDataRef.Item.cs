namespace ResourceAssets
{
    /// <summary>
    /// ShipLoadoutDataRef's loadout under the name the supplies code reads.
    /// </summary>
    public partial class ShipLoadoutDataRef
    {
        public ShipLoadoutDataDef Item => Def;
    }
}
