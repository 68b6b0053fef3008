namespace SYSALIN.Utils
{
    /// <summary>
    /// Marks an object whose parenting is synced reliably; ObjectRegistry counts them in its
    /// parenting sequence.
    /// </summary>
    public interface IReliableSyncableObject
    {
    }
}
