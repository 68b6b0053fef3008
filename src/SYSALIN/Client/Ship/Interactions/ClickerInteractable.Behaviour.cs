namespace SYSALIN.Client.Ship.Interactions
{
    public partial class ClickerInteractable
    {
        /// <summary>
        /// How this clicker runs under the environment-interact ability.
        /// </summary>
        public InteractionBehaviour interactionBehaviour;

        /// <summary>
        /// Closes this clicker's open interaction (its UI) for the given ship.
        /// </summary>
        public void CloseUI(SYSALIN.Space.SpaceCraft ship)
        {
            if (interactionBehaviour != null)
            {
                interactionBehaviour.ForceClosed();
            }
            else
            {
                EndInteract();
            }
        }
    }
}
