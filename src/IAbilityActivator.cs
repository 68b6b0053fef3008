using System;

/// <summary>
/// Tells the character which abilities and states to switch on while it uses this object.
/// </summary>
public partial interface IAbilityActivator
{
    public Type[] ActivatedAbilityTypes { get; }
    public string[] ActivatedCharacterStates { get; }

    /// <summary>
    /// Defaults to instant activation unless an implementer overrides it.
    /// </summary>
    public bool InstantAbilityActivation => true;

    /// <summary>
    /// Tells activators apart: the engine id of the object that implements this, or 0 for a
    /// plain object.
    /// </summary>
    public int InstanceID => this is UnityEngine.Object unityObject ? unityObject.GetInstanceID() : 0;
}
