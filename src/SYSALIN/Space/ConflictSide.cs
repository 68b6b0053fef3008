namespace SYSALIN.Space
{
    /// <summary>
    /// The side an object fights on: none, the players' side, or against them.
    /// </summary>
    public enum ConflictSide
    {
        None,
        Player,
        Hostile
    }
}
