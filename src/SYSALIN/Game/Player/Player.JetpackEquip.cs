using SYSALIN.Network;
using UnityEngine.Events;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The notice, shared by all players, that a player put its jetpack on or took it off;
        /// null outside a running game.
        /// </summary>
        public Channel<Player, bool> EventPlayerJetpackEquipped => ClientGame.Current?.ModelEventBus?.OnPlayerJetpackEquipped;

        /// <summary>
        /// Raised with this player when it puts its jetpack on.
        /// </summary>
        public readonly UnityEvent<Player, bool> OnJetpackEquippedEvent = new UnityEvent<Player, bool>();

        /// <summary>
        /// Raised with this player when it takes its jetpack off.
        /// </summary>
        public readonly UnityEvent<Player, bool> OnJetpackUnequippedEvent = new UnityEvent<Player, bool>();

        /// <summary>
        /// True when the player has a jetpack, whether worn or only carried.
        /// </summary>
        public bool HasAnyJetpack()
        {
            return HasJetpack || JetpackEquipped;
        }

        /// <summary>
        /// Puts the jetpack on (leaving an enclosed space) and tells every listener.
        /// </summary>
        public void EquipJetpack()
        {
            SetJetpackEquipped(true);
        }

        /// <summary>
        /// Takes the jetpack off (entering an enclosed space) and tells every listener.
        /// </summary>
        public void UnequipJetpack()
        {
            SetJetpackEquipped(false);
        }

        private void SetJetpackEquipped(bool equipped)
        {
            if (JetpackEquipped == equipped)
            {
                return;
            }

            JetpackEquipped = equipped;
            EventPlayerJetpackEquipped?.Publish(this, equipped);
            if (equipped)
            {
                OnJetpackEquippedEvent.Invoke(this, true);
            }
            else
            {
                OnJetpackUnequippedEvent.Invoke(this, false);
            }
        }
    }
}
