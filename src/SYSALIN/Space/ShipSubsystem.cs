namespace SYSALIN.Space
{
    /// <summary>
    /// One system of the crew ship (drill, oxygen, shield) with its override settings.
    /// </summary>
    public class ShipSubsystem
    {
        public readonly ShipSystemSettings Settings = new ShipSystemSettings();
    }
}
