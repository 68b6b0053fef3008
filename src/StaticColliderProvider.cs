using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The colliders of ship modules whose collisions are switched off, which ships pass through.
/// </summary>
public static class StaticColliderProvider
{
    public static readonly HashSet<Collider> DisabledModuleColliders = new HashSet<Collider>();

    public static bool IsShipModuleWithDisabledCollisions(Collider collider)
    {
        return collider != null && DisabledModuleColliders.Contains(collider);
    }
}
