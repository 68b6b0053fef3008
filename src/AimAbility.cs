using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The character's aim ability; other abilities stop and disable it while they run.
/// </summary>
public class AimAbility : Ability
{
    public bool enabled
    {
        get => Enabled;
        set => Enabled = value;
    }
}
