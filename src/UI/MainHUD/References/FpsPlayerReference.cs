using Opsive.UltimateCharacterController.Character;

/// <summary>
/// The local on-foot character's movement: whether its controls work, and its locomotion.
/// </summary>
public class FpsPlayerReference
{
    public SpaceObjectKinematic SpaceObjectKinematic = new SpaceObjectKinematic();

    /// <summary>
    /// The character's locomotion; null before the character spawns.
    /// </summary>
    public CharacterLocomotion characterLocomotion;
}

/// <summary>
/// How a character moves among the space objects: whether its controls are allowed now.
/// </summary>
public class SpaceObjectKinematic
{
    public bool AreControlsAllowed;
}
