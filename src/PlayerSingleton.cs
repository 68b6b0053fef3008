/// <summary>
/// The player of this machine, as the sequences that only play for it ask.
/// </summary>
public class PlayerSingleton
{
    public static PlayerSingleton Instance { get; } = new PlayerSingleton();

    /// <summary>
    /// True when this machine has its own player in the game.
    /// </summary>
    public bool PlayerIsClient()
    {
        return SYSALIN.Game.Player.Player.Local != null;
    }
}
