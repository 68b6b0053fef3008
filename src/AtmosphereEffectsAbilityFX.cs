using FMODUnity;

using Opsive.Shared.Game;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
///     A class derived from the AbilityFX generic abstract class used to execute various effects depending on the character's
///     status.
/// </summary>
public class AtmosphereEffectsAbilityFX : AbilityFX<AtmosphereEffects>
{
    [SerializeField] public StudioEventEmitter magneticForceSoundEmitter;
    public UnityEvent<float> OnMagneticForceApplied;

    /// <summary>
    /// Inherited. Hooks the character's AtmosphereEffects ability up to its callbacks.
    /// </summary>
    public override void Start()
    {
        base.Start();
        // The ability is looked up on the locomotion's own GameObject, after base.Start has set
        // CharacterLocomotion.
        SubscribeUnsubscribeToCallbacks(CharacterLocomotion.gameObject.GetCachedComponent<AtmosphereEffects>());
    }

    /// <summary>
    /// Inherited. Subscribes the specific ability to its required callbacks.
    /// </summary>
    public override void SubscribeToAbility()
    {
        Ability.OnMagneticBootsForceActivated += OnMagneticBootsForceActivated;
    }

    /// <summary>
    /// Inherited. Unsubscribes the specific ability to its required callbacks.
    /// </summary>
    public override void UnsubscribeToAbility()
    {
        Ability.OnMagneticBootsForceActivated -= OnMagneticBootsForceActivated;
    }

    /// <summary>
    /// Scale emitter's volume depending on the force from the magnetic boots.
    /// </summary>
    /// <param name="magneticForce">The current force applied by the magnetic boots.</param>
    public void OnMagneticBootsForceActivated(float magneticForce)
    {
        // The raw force is mapped to a percentage, so emitter volume follows boot force rather
        // than absolute units.
        var magneticForcePercentage = AtmosphereEffects.CalculatePushForcePercentage(magneticForce);
        magneticForceSoundEmitter.VolumeScale = magneticForcePercentage;
    }
}
