namespace ResourceAssets
{
    /// <summary>
    /// What the ship loadout costs in alloys.
    /// </summary>
    public partial class ShipLoadoutDataDef
    {
        public int Cost;
    }
}
