using System;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// Raised when the local player asks to respawn.
        /// </summary>
        public event Action OnRequestRespawnEvent;

        /// <summary>
        /// Raised when the local player is disconnected from the game.
        /// </summary>
        public event Action OnDisconnectedEvent;

        public void RequestRespawn()
        {
            OnRequestRespawnEvent?.Invoke();
        }

        public void NotifyDisconnected()
        {
            OnDisconnectedEvent?.Invoke();
        }
    }
}
