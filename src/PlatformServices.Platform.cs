using PlatformAbstractionLayer;

public static partial class PlatformServices
{
    /// <summary>
    /// PC on the desktop systems, CONSOLE elsewhere.
    /// </summary>
    public static PlatformType GetPlatformType()
    {
        return SYSALIN.SystemPlatform.Instance.DetectedSystemOS() switch
        {
            Platform.Windows or Platform.Linux or Platform.MacOsX => PlatformType.PC,
            _ => PlatformType.CONSOLE
        };
    }
}
