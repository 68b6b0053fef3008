using UnityEngine;

/// <summary>
/// The physics layers the game's code compares against, looked up by name.
/// </summary>
public static class LayerManager
{
    /// <summary>
    /// The layer of the local player's interaction collider; -1 while no layer has that name.
    /// </summary>
    public static int LocalPlayerInteraction => LayerMask.NameToLayer("LocalPlayerInteraction");
}
