namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// Where a target lock slot stands: empty, or locked on an object.
    /// </summary>
    public enum TargetLockState : byte
    {
        Empty,
        Locked
    }
}
