namespace SYSALIN.Space
{
    /// <summary>
    /// The class of a damage dealt, when the damage has no finer type.
    /// </summary>
    public enum DamageClass
    {
        Unknown,
    }
}
