/// <summary>
/// What a fabricator terminal is used for: printing items or inscribing them.
/// </summary>
public enum FabricatorMode
{
    Fabricator = 0,
    Inscription,
}
