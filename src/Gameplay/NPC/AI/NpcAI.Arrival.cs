using System;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// Raised when an orbit ends (the orbited object is gone).
        /// </summary>
        public static event Action OnFinishedOrbiting;

        /// <summary>
        /// Raised when a move reaches its point.
        /// </summary>
        public static event Action OnFinishedTravelling;

        public static void NotifyFinishedOrbiting()
        {
            OnFinishedOrbiting?.Invoke();
        }

        public static void NotifyFinishedTravelling()
        {
            OnFinishedTravelling?.Invoke();
        }
    }
}
