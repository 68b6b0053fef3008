/// <summary>
/// Sound events named by their FMOD path, as older fields store them.
/// </summary>
public static class FmodEventPathExtensions
{
    /// <summary>
    /// Whether a path is set.
    /// </summary>
    public static bool HasValue(this string eventPath) => !string.IsNullOrEmpty(eventPath);
}
