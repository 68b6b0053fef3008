using Gameplay.NPC.AI;
using UnityEngine.Events;

namespace Gameplay
{
    /// <summary>
    /// Game-wide events that gameplay raises and the feedback (sound, effects, UI) listens to.
    /// </summary>
    public static class GameEvent
    {
        /// <summary>
        /// Raised when an NPC's jump enters its jumping step, with the jump.
        /// </summary>
        public static readonly UnityEvent<VoidJumpInstanceData> OnVoidJumpFeedback = new UnityEvent<VoidJumpInstanceData>();
    }
}
