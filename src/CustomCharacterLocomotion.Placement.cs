/// <summary>
/// The force the character places and pulls carried objects with.
/// </summary>
public partial class CustomCharacterLocomotion
{
    public float PlacementForce = 1f;
}
