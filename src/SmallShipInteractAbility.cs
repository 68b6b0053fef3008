using Opsive.UltimateCharacterController.Character.Abilities;

/// <summary>
/// The character ability of working a small ship's interactable, such as the periscope; the
/// interactable activates it.
/// </summary>
public class SmallShipInteractAbility : Ability
{
}
