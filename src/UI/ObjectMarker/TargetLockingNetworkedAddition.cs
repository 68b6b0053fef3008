using SYSALIN.Ship.TargetLocking;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object that can be target locked over the network: the lock on it.
    /// </summary>
    public class TargetLockingNetworkedAddition : MonoBehaviour
    {
        /// <summary>
        /// The locking state of the object: its lock, null while none is held.
        /// </summary>
        [System.Serializable]
        public class LockingState
        {
            public TargetLock TargetLock;
        }

        public LockingState TargetLocking = new LockingState();
    }
}
