using SYSALIN.Space;

public partial class StatMod
{
    /// <summary>
    /// For a mod on a ship value: the value it changes; null for a mod on a stat.
    /// </summary>
    public ShipModifierTarget targetMod;
}
