/// <summary>
/// The game as a condition is checked against; Default is the running game as the local client
/// sees it.
/// </summary>
public class GameContext
{
    public static readonly GameContext Default = new GameContext();
}
