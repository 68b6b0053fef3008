using FMOD.Studio;

/// <summary>
/// Sound events named by their FMOD path, as older fields store them.
/// </summary>
public static class FmodEventPathExtensions
{
    /// <summary>
    /// Whether a path is set.
    /// </summary>
    public static bool HasValue(this string eventPath) => !string.IsNullOrEmpty(eventPath);

    /// <summary>
    /// A new instance of the event at the path.
    /// </summary>
    public static EventInstance EventInstance(this string eventPath) => FMODUnity.RuntimeManager.CreateInstance(eventPath);

    /// <summary>
    /// A new instance of the referenced event.
    /// </summary>
    public static EventInstance EventInstance(this FMODUnity.EventReference eventReference) => FMODUnity.RuntimeManager.CreateInstance(eventReference);
}
