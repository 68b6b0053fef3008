namespace SYSALIN.Game
{
    /// <summary>
    /// The Dynae platform: an exploration platform.
    /// </summary>
    public class Dynae : GamePlatform
    {
    }
}
