namespace SYSALIN.Space
{
    /// <summary>
    /// The ship's shield as a system: its settings and the shield's health now.
    /// </summary>
    public class ShipShieldSubsystem : ShipSubsystem
    {
        public float ShieldCurrentHealth;
    }
}
