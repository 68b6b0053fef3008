/// <summary>
/// The per-frame search for something to interact with, as the ability's own inputs run it.
/// </summary>
public partial class EnvironmentInteract
{
    /// <summary>
    /// Looks again each frame for the interaction the local player looks at on its ship, unless
    /// an interaction is locked or under way (its clicker held), or the player has no ship.
    /// </summary>
    public void Raycast()
    {
        if (interactionLocked || currentInteractable?.interactPlayer != null)
        {
            return;
        }

        var localAttached = localPlayer?.AttachedSpacecraft;
        if (localAttached == null)
        {
            return;
        }

        localAttached.interactionRaycaster.GetClosestInteraction();
    }

    /// <summary>
    /// The interact input's press: presses the clicker of the interaction the ability holds open.
    /// </summary>
    public void PressInteraction(UnityEngine.InputSystem.InputAction.CallbackContext obj)
    {
        if (IsActive && currentInteractable != null)
        {
            currentInteractable.interactionBehaviour.Press();
        }
    }
}
