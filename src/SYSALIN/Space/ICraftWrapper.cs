namespace SYSALIN.Space
{
    /// <summary>
    /// What wraps a craft in space: the volumes it fills in the world.
    /// </summary>
    public interface ICraftWrapper
    {
        CraftVolumes WorldVolumes { get; }
    }
}
