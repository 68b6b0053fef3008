using System.Collections.Generic;

public partial class GameSession
{
    /// <summary>
    /// The scene of the session as this client plays it: the player, the helm and the player's
    /// ship.
    /// </summary>
    public GameScene TheGameScene { get; } = new GameScene();

    /// <summary>
    /// The session's sectors by index.
    /// </summary>
    public Dictionary<int, GameSessionSector> Sectors => AvailableSectors;
}
