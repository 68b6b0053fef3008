namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// How spawned objects are spread around their reference point: each at its own authored
    /// position, on rings, or in a spiral disc.
    /// </summary>
    public enum DistributionMode
    {
        None,
        Circle,
        Sphere,
    }
}
