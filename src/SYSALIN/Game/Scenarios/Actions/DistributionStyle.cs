namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// How evenly spawned objects fill their distribution: spread evenly, or gathered toward the
    /// centre.
    /// </summary>
    public enum DistributionStyle
    {
        Uniform,
        Clustered,
    }
}
