using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The character ability of lying in a clone tube; the tube activates it.
/// </summary>
public class CloneTubeAbility : Ability
{
}
