using System;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// How the local player's interaction modes report a change: InteractionModeChanged is raised
    /// with the mode that was set, cleared, locked or unlocked.
    /// </summary>
    public partial class LocalPlayerInteractionState
    {
        public event Action<Interactions.InteractionMode> InteractionModeChanged;

        public LocalPlayerInteractionState()
        {
        }

        /// <summary>
        /// The interaction state of the local player, which is told of each change of its modes.
        /// </summary>
        public LocalPlayerInteractionState(SYSALIN.Game.Player.LocalPlayer localPlayer)
        {
            _localPlayer = localPlayer;
        }

        public void OnInteractionModeChanged(Interactions.InteractionMode mode)
        {
            InteractionModeChanged?.Invoke(mode);
        }

        /// <summary>
        /// Tells listeners that the modes were turned on (locked, registered) or off; the flags
        /// themselves are written by the caller, so locking leaves the active modes as they are.
        /// </summary>
        public void UpdateInteractionMode(Interactions.InteractionMode mode, bool enabled)
        {
            OnInteractionModeChanged(mode);
        }
    }
}
