using SYSALIN.Client;

/// <summary>
/// The local player is aboard the ship between games (the lobby of a multiplayer room).
/// </summary>
public class ShipState : LocalGameStateBase
{
    private static ShipState _instance;

    public static ShipState Instance => _instance ??= new ShipState();

    public override Flow FlowPhase => Flow.Lobby;
}
