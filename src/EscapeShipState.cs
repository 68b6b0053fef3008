using SYSALIN.Client;

/// <summary>
/// The local player is in the escape ship, out of the game's action.
/// </summary>
public class EscapeShipState : LocalGameStateBase
{
    private static EscapeShipState _instance;

    public static EscapeShipState Instance => _instance ??= new EscapeShipState();

    public override Flow FlowPhase => Flow.InGame;
}
