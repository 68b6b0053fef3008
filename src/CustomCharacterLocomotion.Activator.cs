public partial class CustomCharacterLocomotion
{
    /// <summary>
    /// The only activator whose ability requests are obeyed; null lets every activator through.
    /// </summary>
    public IAbilityActivator AllowedActivator;
}
