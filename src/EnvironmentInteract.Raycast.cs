/// <summary>
/// The per-frame search for something to interact with, as the ability's own inputs run it.
/// </summary>
public partial class EnvironmentInteract
{
    /// <summary>
    /// Looks again each frame for the interaction the local player looks at on its ship, unless
    /// an interaction is locked or under way, or the player has no ship.
    /// </summary>
    public void Raycast()
    {
        if (interactionLocked || IsActive)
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
