using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// How a clicker runs while the environment-interact ability holds it: Interact opens it for
    /// the local player, Press presses it on the interact input, EndInteract releases it,
    /// ForceClosed releases it when the ability stops.
    /// </summary>
    public class InteractionBehaviour : MonoBehaviour
    {
        public ClickerInteractable clicker;

        /// <summary>
        /// The activator the current interaction was opened with.
        /// </summary>
        public IAbilityActivator activator;

        /// <summary>
        /// True while the local player holds the clicker down.
        /// </summary>
        public bool IsInteracting => clicker != null && clicker.interactPlayer != null;

        /// <summary>
        /// Opens the interaction when the ability starts on this clicker; the clicker is pressed only
        /// by the interact input (Press).
        /// </summary>
        public virtual void Interact(IAbilityActivator abilityActivator)
        {
            activator = abilityActivator;
            if (clicker == null)
            {
                clicker = GetComponent<ClickerInteractable>();
            }
        }

        /// <summary>
        /// Presses the clicker on behalf of the local player.
        /// </summary>
        public virtual void Press()
        {
            clicker?.StartInteract(CgGame.Player);
        }

        /// <summary>
        /// Closes the interaction: the clicker is released.
        /// </summary>
        public virtual void EndInteract()
        {
            activator = null;
            clicker?.EndInteract();
        }

        /// <summary>
        /// Closes an open interaction because its ability stopped.
        /// </summary>
        public virtual void ForceClosed()
        {
            if (!IsInteracting)
            {
                return;
            }
            EndInteract();
        }
    }
}
