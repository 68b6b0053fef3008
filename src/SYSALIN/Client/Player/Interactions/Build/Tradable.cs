namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Item trait of things a shop takes in trade, such as the build box a module on a ship no
    /// player controls leaves behind.
    /// </summary>
    public class Tradable
    {
    }
}
