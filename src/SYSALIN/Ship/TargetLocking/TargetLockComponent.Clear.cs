namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// Letting go of every target at once.
    /// </summary>
    public partial class TargetLockComponent
    {
        /// <summary>
        /// Clears every lock slot.
        /// </summary>
        public void ClearAllLocks()
        {
            if (TargetLocks == null)
            {
                return;
            }
            for (int i = 0; i < TargetLocks.Length; i++)
            {
                if (TargetLocks[i] != null)
                {
                    ClearTargetLock(TargetLocks[i]);
                }
            }
        }
    }
}
