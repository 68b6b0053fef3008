namespace SYSALIN.Space
{
    /// <summary>
    /// Something that deals damage: the source a damage receiver is told of.
    /// </summary>
    public interface IDamageSource
    {
    }
}
