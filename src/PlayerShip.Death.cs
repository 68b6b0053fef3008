/// <summary>
/// PlayerShip's death: the signal raised when its destruction starts.
/// </summary>
public partial class PlayerShip
{
    public readonly GameSignal OnDeathInitiated = new GameSignal();
}
