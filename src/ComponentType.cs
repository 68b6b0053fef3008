/// <summary>
/// The kind of a ship component; integrated engines and jetpacks are built into the hull and are
/// listed after every other kind.
/// </summary>
public enum ComponentType
{
    None = 0,
    IntegratedEngine,
    IntegratedJetPack,
}
