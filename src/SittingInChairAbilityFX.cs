using FMODUnity;

using Opsive.Shared.Game;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
///     A class derived from the AbilityFX generic abstract class used to execute various effects depending on the character's
///     status.
/// </summary>
public class SittingInChairAbilityFX : AbilityFX<SittingInChair>
{
    [SerializeField] public StudioEventEmitter sittingActionSoundEmitter;
    [SerializeField] public StudioEventEmitter unsittingActionSoundEmitter;

    public override void Start()
    {
        base.Start();
        SubscribeUnsubscribeToCallbacks(CharacterLocomotion.gameObject.GetCachedComponent<SittingInChair>());
    }

    /// <summary>
    /// Inherited. Subscribes the specific ability to its required callbacks.
    /// </summary>
    public override void SubscribeToAbility()
    {
        Ability.OnChairChanged += OnChairChanged;
    }

    /// <summary>
    /// Inherited. Unsubscribes the specific ability to its required callbacks.
    /// </summary>
    public override void UnsubscribeToAbility()
    {
        Ability.OnChairChanged -= OnChairChanged;
    }

    public void OnChairChanged(TakeoverChair chair)
    {
        // A null chair means the character left the seat. The sitting emitter is stopped rather
        // than a separate unsitting sound being played.
        if (chair == null)
        {
            sittingActionSoundEmitter.Stop();
        }
        else
        {
            sittingActionSoundEmitter.Play();
        }
    }
}
