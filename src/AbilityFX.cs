using UnityEngine;

/// <summary>
///     An abstract class representing the Effects of various abilities, providing a template for ability-specific functionality.
/// </summary>
/// <typeparam name="T">The type of ability for which this class provides Effects. T must inherit from Ability.</typeparam>
public abstract partial class AbilityFX<T> : MonoBehaviour where T : Opsive.UltimateCharacterController.Character.Abilities.Ability
{
    // Stores an instance of the character's locomotion component
    public CustomCharacterLocomotion CharacterLocomotion;
    // Stores an instance of the specified ability's class
    public T Ability;

    // Abstract methods
    /// <summary>
    ///     An abstract method used for subscribing the specified ability to its required callback methods.
    /// </summary>
    public abstract void SubscribeToAbility();
    /// <summary>
    ///     An abstract method used for unsubscribing the specified ability to its required callback methods.
    /// </summary>
    public abstract void UnsubscribeToAbility();

    // Unity lifecycle methods
    /// <summary>
    ///     Unity's Start method. Retrieves the custom character locomotion component.
    /// </summary>
    public virtual void Start()
    {
        // Taken from the same GameObject. Subclasses read CharacterLocomotion right after
        // base.Start, so this must run first.
        CharacterLocomotion = GetComponent<CustomCharacterLocomotion>();
    }

    /// <summary>
    ///     Unity's OnDestroy method. Unsubscribes the specified ability from its required callback methods.
    /// </summary>
    public virtual void OnDestroy()
    {
        // Unsubscribes from Ability. The subclass's Ability field must be set by then.
        UnsubscribeToAbility();
    }

    // Subscription/Unsubscription methods
    /// <summary>
    ///     Subscribes and unsubscribes the specified ability to its required callback methods.
    /// </summary>
    /// <param name="ability">The specified ability to which the functions interact with.</param>
    public void SubscribeUnsubscribeToCallbacks(Opsive.UltimateCharacterController.Character.Abilities.Ability ability)
    {
        // Despite its name, this method only adds handlers. Nothing shown removes them.
        ability.OnAbilityActiveChange += Ability_AbilityStarted;
        ability.OnAbilityActiveChange += Ability_AbilityStopped;
    }
}
