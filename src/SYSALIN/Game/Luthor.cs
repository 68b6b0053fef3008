namespace SYSALIN.Game
{
    /// <summary>
    /// The Luthor platform: a platform kind of its own.
    /// </summary>
    public class Luthor : GamePlatform
    {
    }
}
