using Opsive.UltimateCharacterController.Character.Abilities;

public abstract partial class AbilityFX<T>
{
    /// <summary>
    /// The ability became active: it becomes the ability whose effects this plays, and its own
    /// callbacks are hooked up.
    /// </summary>
    public void Ability_AbilityStarted(Ability ability, bool active)
    {
        if (!active || !(ability is T typed))
        {
            return;
        }
        Ability = typed;
        SubscribeToAbility();
    }

    /// <summary>
    /// The ability stopped: its callbacks are let go until it starts again.
    /// </summary>
    public void Ability_AbilityStopped(Ability ability, bool active)
    {
        if (active || Ability == null || !ReferenceEquals(Ability, ability))
        {
            return;
        }
        UnsubscribeToAbility();
    }
}
