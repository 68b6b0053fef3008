using FMODUnity;
using UnityEngine;

/// <summary>
/// GameAssets' shared effects: what plays when a carried object is destroyed.
/// </summary>
public partial class GameAssets
{
    [SerializeField]
    public GameObject objectDestroyedParticles;

    [SerializeField]
    public EventReference carryableDestroySFX;

    /// <summary>
    /// The particles shown where an object is destroyed.
    /// </summary>
    public static GameObject ObjectDestroyedParticles => S.objectDestroyedParticles;

    /// <summary>
    /// The sound played where a carryable is destroyed.
    /// </summary>
    public static EventReference CarryableDestroySFX => S.carryableDestroySFX;
}
