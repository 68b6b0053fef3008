namespace PlatformAbstractionLayer
{
    /// <summary>
    /// The platform a player plays on: the desktop and mobile systems SystemPlatform detects and
    /// the consoles; Win is the short name of Windows.
    /// </summary>
    public enum Platform
    {
        Unknown = 0,
        Windows = 1,
        Win = Windows,
        Linux = 2,
        MacOsX = 3,
        Ios = 4,
        PS = 5,
        Xbox = 6,
    }
}
