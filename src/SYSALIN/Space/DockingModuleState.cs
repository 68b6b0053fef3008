namespace SYSALIN.Space
{
    /// <summary>
    /// Where the ship's docking module is in its docking cycle.
    /// </summary>
    public enum DockingModuleState
    {
        IdleUndocking
    }
}
