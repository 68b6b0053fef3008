using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class ActAnchorTarget
    {
        /// <summary>
        /// Seconds the NPC waits anchored once the countdown starts.
        /// </summary>
        public float WaitDuration;

        /// <summary>
        /// When the running wait ends (game time); 0 while none was started.
        /// </summary>
        [System.NonSerialized]
        public float WaitEndTime;

        /// <summary>
        /// Whether a started wait is still running.
        /// </summary>
        public bool IsWaiting => Time.time < WaitEndTime;

        /// <summary>
        /// Starts the wait: it ends WaitDuration seconds from now.
        /// </summary>
        public void StartWaitCountdown()
        {
            WaitEndTime = Time.time + WaitDuration;
        }
    }
}
