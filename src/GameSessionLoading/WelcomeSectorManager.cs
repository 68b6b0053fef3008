/// <summary>
/// The step that makes the loaded sector the client's own (the players' ship has arrived in it),
/// and keeps whether its landscape shows from the start.
/// </summary>
public class WelcomeSectorManager : RoutineOperation
{
    public WelcomeSectorManager(GameSessionSector sector, bool showLandscapeOnJoin)
    {
        Sector = sector;
        ShowLandscapeOnJoin = showLandscapeOnJoin;
    }

    public GameSessionSector Sector { get; }

    public bool ShowLandscapeOnJoin { get; }

    public override void Execute(RoutineHandle routine)
    {
        GameSessionSector.ClientSector = Sector;
        SectorController.EnterSector(Sector);
    }
}
