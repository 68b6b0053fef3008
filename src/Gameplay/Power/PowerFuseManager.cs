using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// The fuses of a reactor: how many of its fuse sockets hold one, and the reactor state that
    /// follows (all present: normal; some missing: degraded; none: failed).
    /// </summary>
    public class PowerFuseManager : MonoBehaviour
    {
        public enum ReactorState
        {
            Normal,
            Degraded,
            ReactorFailed
        }

        [SerializeField] public List<PowerFuseSocket> AssociatedFuseSockets = new List<PowerFuseSocket>();

        public int FuseSocketCount => AssociatedFuseSockets.Count(s => s != null);

        public int FusePresentCount => AssociatedFuseSockets.Count(s => s != null && s.HasFuse);

        public ReactorState CurrentState
        {
            get
            {
                var present = FusePresentCount;
                if (present == 0)
                {
                    return ReactorState.ReactorFailed;
                }
                return present < FuseSocketCount ? ReactorState.Degraded : ReactorState.Normal;
            }
        }

        /// <summary>
        /// The fuses present out of the sockets, for example "3 of 4 present".
        /// </summary>
        public string FuseStateInfo => $"{FusePresentCount} of {FuseSocketCount} present";
    }
}
