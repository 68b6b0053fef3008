namespace SYSALIN.Ship.Modules.Weapons
{
    public enum BarrelFireMode
    {
        /// <summary>
        /// How multiple barrels fire.
        /// </summary>
        Simultaneous,
        Sequential,
        Alternating
    }
}
