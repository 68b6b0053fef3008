using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// How a clicker runs while the environment-interact ability holds it: Interact presses it for
    /// the local player, EndInteract releases it, ForceClosed releases it when the ability stops.
    /// </summary>
    public class InteractionBehaviour : MonoBehaviour
    {
        public ClickerInteractable clicker;

        /// <summary>
        /// The activator the current interaction was started with; null when none is open.
        /// </summary>
        public IAbilityActivator activator;

        public bool IsInteracting => activator != null;

        /// <summary>
        /// Opens the interaction: the clicker is pressed on behalf of the local player.
        /// </summary>
        public virtual void Interact(IAbilityActivator abilityActivator)
        {
            activator = abilityActivator;
            if (clicker == null)
            {
                clicker = GetComponent<ClickerInteractable>();
            }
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
