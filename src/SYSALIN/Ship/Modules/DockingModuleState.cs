namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Where a ship's docking module is in its cycle: idle after undocking, docking, idle while
    /// docked, undocking.
    /// </summary>
    public enum DockingModuleState
    {
        IdleUndocking,
        Docking,
        IdleDocked,
        Undocking
    }
}
