using UnityEngine.Events;

namespace SYSALIN.Game.ImpulseJumping
{
    /// <summary>
    /// The game-wide events the NPC managers listen to.
    /// </summary>
    public class EventSystem
    {
        public static EventSystem Instance { get; } = new EventSystem();

        /// <summary>
        /// Raised when the NPCs outside the active sector are to be cleaned up.
        /// </summary>
        public readonly UnityEvent EventCleanUpNPCs = new UnityEvent();
    }
}
