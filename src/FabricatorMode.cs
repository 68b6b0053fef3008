/// <summary>
/// What the fabricator's shop panel is used for.
/// </summary>
public enum FabricatorMode
{
    Fabricator,
    Inscription
}
