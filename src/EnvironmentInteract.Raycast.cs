/// <summary>
/// The per-frame search for something to interact with, as the ability's own inputs run it.
/// </summary>
public partial class EnvironmentInteract
{
    /// <summary>
    /// Looks for the closest interaction from the local player's ship, unless an interaction is
    /// locked or one is already current, or the player has no ship.
    /// </summary>
    public void Raycast()
    {
        if (interactionLocked || currentInteractable != null)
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
}
