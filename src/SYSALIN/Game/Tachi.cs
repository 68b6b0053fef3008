namespace SYSALIN.Game
{
    /// <summary>
    /// The Tachi platform: an armed platform.
    /// </summary>
    public class Tachi : GamePlatform
    {
    }
}
