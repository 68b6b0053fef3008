namespace SYSALIN.Space
{
    /// <summary>
    /// How a sector target stands: untouched, damaged, or destroyed.
    /// </summary>
    public enum TargetHealthState
    {
        Healthy,
        Damaged,
        Destroyed
    }
}
