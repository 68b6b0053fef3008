namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The humanoid body of the player seen through its own eyes, whose HUD and screen effects
    /// stay with it.
    /// </summary>
    public class FirstPersonPlayer : BaseHumanoid
    {
    }
}
