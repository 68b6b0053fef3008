using Gameplay.CompositeWeapons;
using UnityEngine;

/// <summary>
/// A turret barrel that shows, through its effect objects, whether the turret's target is in
/// bounds, inside the aiming cone and in clear sight.
/// </summary>
public class BarrelSensor : WeaponBarrelBase
{
    /// <summary>
    /// Shown while the target is in bounds but outside the cone or hidden.
    /// </summary>
    public GameObject SearchingVFX;
    /// <summary>
    /// Shown while the target is in bounds, in the cone and in clear sight.
    /// </summary>
    public GameObject LockedVFX;

    public bool InBounds { get; private set; }
    public bool InCone { get; private set; }
    public bool NotOccluded { get; private set; }

    public void UpdateActiveVFXState(bool inBounds, bool inCone, bool notOccluded)
    {
        InBounds = inBounds;
        InCone = inCone;
        NotOccluded = notOccluded;
        var locked = inBounds && inCone && notOccluded;
        if (LockedVFX != null && LockedVFX.activeSelf != locked)
            LockedVFX.SetActive(locked);
        var searching = inBounds && !locked;
        if (SearchingVFX != null && SearchingVFX.activeSelf != searching)
            SearchingVFX.SetActive(searching);
    }
}
