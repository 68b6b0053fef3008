namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// What part a module plays in the ship: the bridge (its helm) or any other module.
    /// </summary>
    public enum CellModuleType
    {
        Standard,
        Bridge
    }
}
