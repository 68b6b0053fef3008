using UnityEngine;

public partial class StatMod
{
    /// <summary>
    /// For a mod applied by distance: within this many meters of the target the mod applies.
    /// </summary>
    [SerializeField] public float MaxDistanceToTarget;

    /// <summary>
    /// For a mod applied by distance: the modifier at the target.
    /// </summary>
    [SerializeField] public float DistanceModifier;

    /// <summary>
    /// For a mod applied by distance: how much the modifier changes per meter away from the target.
    /// </summary>
    [SerializeField] public float ModifierPerMeter;
}
