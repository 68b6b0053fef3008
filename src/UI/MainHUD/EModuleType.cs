namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The module a perk belongs to; it gives the player's role on the HUD.
    /// </summary>
    public enum EModuleType
    {
        SUPPORT,
        DAMAGE,
        MOBILITY,
        UTILITY
    }
}
