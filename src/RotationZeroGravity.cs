using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The character's turning while it floats without gravity.
/// </summary>
public class RotationZeroGravity : Ability
{
}
