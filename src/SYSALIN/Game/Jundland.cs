namespace SYSALIN.Game
{
    /// <summary>
    /// The Jundland platform: an armed platform.
    /// </summary>
    public class Jundland : GamePlatform
    {
    }
}
