using UnityEngine;

public partial class CameraShakeEffectTrigger
{
    /// <summary>
    /// Tells whether the local player is aboard a ship and which one, for shakes that only matter
    /// aboard or that weaken with the distance to the ship.
    /// </summary>
    [SerializeField] public ShipOccupancyTracker healthTracker;
}
