namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// How many candidate points a position search tries: more gives better spread.
    /// </summary>
    public enum DistributionQuality
    {
        LOW = 4,
        MEDIUM = 16,
        HIGH = 64,
    }
}
