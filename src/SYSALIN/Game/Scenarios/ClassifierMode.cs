namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// How a classifier made of several conditions is met: by all of them, or by any one.
    /// </summary>
    public enum ClassifierMode
    {
        AND,
        OR
    }
}
