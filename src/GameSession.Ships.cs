/// <summary>
/// The session's ship list.
/// </summary>
public partial class GameSession
{
    public GameSessionShips _ships;

    /// <summary>
    /// The ships of this session's sectors; made on first use.
    /// </summary>
    public GameSessionShips Ships => _ships ??= new GameSessionShips(this);
}
