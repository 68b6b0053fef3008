/// <summary>
/// Whether the activator is busy: abilities drop presses while a command is in progress and act
/// differently while any command is active. Neither holds unless an implementer says so.
/// </summary>
public partial interface IAbilityActivator
{
    public bool isInProgress => false;

    public bool AreAnyCommandsActive => false;
}
