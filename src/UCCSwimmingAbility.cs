using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The character's swimming.
/// </summary>
public class UCCSwimmingAbility : Ability
{
}
