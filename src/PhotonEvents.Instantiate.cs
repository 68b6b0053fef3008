/// <summary>
/// PhotonEvents raised when a player ship is created on this machine.
/// </summary>
public static partial class PhotonEvents
{
    /// <summary>
    /// Raised with each player ship as it is instantiated.
    /// </summary>
    public static readonly GameSignal<PlayerShip> INSTANTIATE_PLAYER_SHIP = new GameSignal<PlayerShip>();
}
