using System;

namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// The player property that shares one lock: the slot and the network id of the locked object.
    /// </summary>
    [Serializable]
    public class TargetLockObjectRefState
    {
        public int LockIndex;
        public int NetId;
    }
}
