/// <summary>
/// An object that holds a settable IAbilityActivator as its activation source.
/// </summary>
public interface IRequiresActivationSource
{
    public IAbilityActivator AbilityActivator {get; set;}
}
