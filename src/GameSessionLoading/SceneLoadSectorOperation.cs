/// <summary>
/// The step that takes the loaded sector, or the interdiction sector when the jump was
/// interdicted.
/// </summary>
public class SceneLoadSectorOperation : RoutineOperation
{
    public SceneLoadSectorOperation(AssetLoadHandle<Code.Gameplay.Sector> handle, Code.Gameplay.Sector interdictionSector)
    {
        Handle = handle;
        InterdictionSector = interdictionSector;
    }

    public AssetLoadHandle<Code.Gameplay.Sector> Handle { get; }

    public Code.Gameplay.Sector InterdictionSector { get; }

    public override void Execute(RoutineHandle routine)
    {
        routine.Sector = InterdictionSector != null ? InterdictionSector : Handle.Result;
    }
}
