using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The helm ability's activation source, as the sibling abilities keep it.
/// </summary>
public partial class ControllingHelm
{
    public IAbilityActivator MainAbilityActivator;
}
