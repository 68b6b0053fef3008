/// <summary>
/// What a player possesses and acts through in the world: it belongs to that player, and damage
/// aimed at it is taken off that player's health.
/// </summary>
public class Agent
{
    public Agent(SYSALIN.Game.Player.Player player)
    {
        Player = player;
    }

    public SYSALIN.Game.Player.Player Player { get; }
}
