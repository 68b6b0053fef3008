using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The character's ability while it sits in a turret chair and aims the turret.
/// </summary>
public class TurretAbility : Ability
{
}
