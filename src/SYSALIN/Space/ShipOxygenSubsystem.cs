namespace SYSALIN.Space
{
    /// <summary>
    /// The ship's oxygen supply: its settings and the oxygen it holds now.
    /// </summary>
    public class ShipOxygenSubsystem : ShipSubsystem
    {
        public float CurrentOxygen;
    }
}
