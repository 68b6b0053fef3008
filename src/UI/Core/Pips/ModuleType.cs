namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The kind of a ship module; thrusters measure their base value as resistance, the others as
    /// effect.
    /// </summary>
    public enum ModuleType
    {
        None,
        Thruster,
        Hack,
        Transponder
    }
}
