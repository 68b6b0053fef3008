using UnityEngine;

namespace SYSALIN.Game.Missions
{
    public partial class WaitDuration
    {
        /// <summary>
        /// The least the wait lasts, in seconds: its duration.
        /// </summary>
        public float minWaitTimeSecond => duration;

        /// <summary>
        /// The other end of the range the wait is drawn from, in seconds.
        /// </summary>
        [SerializeField]
        public float randomWaitBufferSecond;
    }
}
