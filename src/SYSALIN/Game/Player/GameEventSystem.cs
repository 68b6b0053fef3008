using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The game's own network events: their codes, what they carry, and the notice that a
    /// player's spawn has completed.
    /// </summary>
    public static class GameEventSystem
    {
        /// <summary>
        /// Photon event codes of the game's events.
        /// </summary>
        public enum EventCode : byte
        {
            PLAYER_SPAWN = 1,
            PLAYER_DESPAWN = 2,
        }

        /// <summary>
        /// What an event carries: E, a value (a clone tube index for a spawn), and O, an object
        /// (the spawned character).
        /// </summary>
        public class GameEvent
        {
            public object E;
            public object O;
        }

        public static event Action OnPlayerSpawningCompleted;

        public static void PlayerSpawningCompletedEvent()
        {
            OnPlayerSpawningCompleted?.Invoke();
        }
    }
}
