using UnityEngine;

/// <summary>
/// A module that can be fitted to a player's spaceship.
/// </summary>
public class SpaceshipModule : MonoBehaviour
{
    /// <summary>
    /// Fits the module to the ship it is built into.
    /// </summary>
    public void Awake()
    {
        GetComponentInParent<SpaceshipModuleController>()?.AddModule(this);
    }
}
