namespace SYSALIN.Space
{
    /// <summary>
    /// Whether a networked object is live on this client or asleep until the master wakes it.
    /// </summary>
    public enum ObjectSyncedState : byte
    {
        Active,
        InActive
    }
}
