using FMODUnity;

using Opsive.Shared.Game;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
///     A class derived from the AbilityFX generic abstract class used to execute various effects depending on the character's
///     status.
/// </summary>
public class CarryableInteractAbilityFX : AbilityFX<CarryableInteract>
{
    [SerializeField] public StudioEventEmitter throwSoundEmitter;
    public UnityEvent ThrowHoldStarted;
    public UnityEvent ThrowHoldEnded;

    public override void Start()
    {
        base.Start();
        // Requires base.Start to have run first, because CharacterLocomotion is null before it.
        SubscribeUnsubscribeToCallbacks(CharacterLocomotion.gameObject.GetCachedComponent<CarryableInteract>());
    }

    /// <summary>
    /// Inherited. Subscribes the specific ability to its required callbacks.
    /// </summary>
    public override void SubscribeToAbility()
    {
        Ability.OnObjectThrownAttack += OnThrowHoldStarted;
    }

    /// <summary>
    /// Inherited. Unsubscribes the specific ability to its required callbacks.
    /// </summary>
    public override void UnsubscribeToAbility()
    {
        Ability.OnObjectThrownAttack -= OnThrowHoldStarted;
    }

    /// <summary>
    /// The normalized throw force is received but not forwarded. The event carries no arguments.
    /// </summary>
    public void OnThrowHoldStarted(float forceNormalized)
    {
        ThrowHoldStarted?.Invoke();
    }

    public void OnThrowHoldEnded()
    {
        ThrowHoldEnded?.Invoke();
    }
}
