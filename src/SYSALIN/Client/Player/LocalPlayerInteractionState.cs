/*
 * Holds the local player's active and locked interaction modes as flag masks. Every assignment
 * through either property notifies the local player, and activation changes are also pushed to
 * ClientManager.
 */
using SYSALIN.Game.Player;

namespace SYSALIN.Client.Player
{
    public partial class LocalPlayerInteractionState
    {
        public readonly LocalPlayer _localPlayer;

        public Interactions.InteractionMode _activeModes;

        public Interactions.InteractionMode _lockedModes;

        public Interactions.InteractionMode ActiveModes
        {
            get => _activeModes;
            set
            {
                _activeModes = value;
                _localPlayer?.OnUpdated(UpdateFlags.InteractionMode);
            }
        }

        public Interactions.InteractionMode LockedModes
        {
            get => _lockedModes;
            set
            {
                _lockedModes = value;
                _localPlayer?.OnUpdated(UpdateFlags.InteractionMode);
            }
        }

        public void SetInteractionMode(Interactions.InteractionMode mode, bool add)
        {
            // Sets or clears only the given bits: with A|B active, removing B leaves A, and that
            // whole mask is sent to ClientManager.
            if (add) ActiveModes |= mode;
            else ActiveModes &= ~mode;
            ClientManager.SetInteractionMode(ActiveModes);
            OnInteractionModeChanged(mode);
        }

        public void LockMode(Interactions.InteractionMode mode)
        {
            // Locking and unlocking change LockedModes first, then pass the same bits to
            // UpdateInteractionMode.
            LockedModes |= mode;
            UpdateInteractionMode(mode, true);
        }

        public void UnlockMode(Interactions.InteractionMode mode)
        {
            LockedModes &= ~mode;
            UpdateInteractionMode(mode, false);
        }

        public void ActivateMode(Interactions.InteractionMode mode)
        {
            SetInteractionMode(mode, true);
        }

        public void DeactivateMode(Interactions.InteractionMode mode)
        {
            SetInteractionMode(mode, false);
        }
    }
}
