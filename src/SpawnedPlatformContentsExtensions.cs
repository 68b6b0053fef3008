/// <summary>
/// Reads a wreck's hardware amount where there may be no contents.
/// </summary>
public static class SpawnedPlatformContentsExtensions
{
    /// <summary>The hardware amount, or 0 when there are no contents.</summary>
    public static float GetValueOrDefault(this SpawnedPlatformContents contents) =>
        contents == null ? 0f : contents.HardwareAmount;
}
