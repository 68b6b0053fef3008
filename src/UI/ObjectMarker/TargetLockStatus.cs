namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// How far a target lock has come: none, acquiring, or locked on.
    /// </summary>
    public enum TargetLockStatus
    {
        None,
        Locking,
        Locked
    }
}
