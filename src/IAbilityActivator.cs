using System;

/// <summary>
/// Tells the character which abilities and states to switch on while it uses this object.
/// </summary>
public interface IAbilityActivator
{
    public Type[] ActivatedAbilityTypes { get; }
    public string[] ActivatedCharacterStates { get; }

    /// <summary>
    /// Defaults to instant activation unless an implementer overrides it.
    /// </summary>
    public bool InstantAbilityActivation => true;
}
