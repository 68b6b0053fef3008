public partial class CustomCharacterLocomotion
{
    /// <summary>
    /// The only activator whose ability requests are obeyed; null lets every activator through.
    /// </summary>
    public IAbilityActivator AllowedActivator;

    /// <summary>
    /// Switches the activator's character states and starts (or stops) its abilities, found by
    /// their exact type: their start flags are raised for OnActivateAbilities and lowered after.
    /// </summary>
    public void ActivateAbilities(IAbilityActivator activator, bool activate)
    {
        var abilities = new System.Collections.Generic.List<Opsive.UltimateCharacterController.Character.Abilities.Ability>();
        foreach (var abilityType in activator.ActivatedAbilityTypes)
        {
            var ability = GetAbility(abilityType);
            if (ability == null)
            {
                continue;
            }
            if (activate && ability is IRequiresActivationSource source)
            {
                source.AbilityActivator = activator;
            }
            AbilityStarts[ability.Index] = true;
            AbilityStartActivators[ability.Index] = activator;
            abilities.Add(ability);
        }
        foreach (var state in activator.ActivatedCharacterStates)
        {
            Opsive.Shared.StateSystem.StateManager.SetState(gameObject, state, activate);
        }
        OnActivateAbilities(activator, activate);
        foreach (var ability in abilities)
        {
            AbilityStarts[ability.Index] = false;
        }
    }
}
