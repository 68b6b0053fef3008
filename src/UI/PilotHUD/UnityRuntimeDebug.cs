/// <summary>
/// Runtime debug lines tagged with where they come from, written to the engine's log.
/// </summary>
public static class UnityRuntimeDebug
{
    public static void Log(string source, string message)
    {
        UnityEngine.Debug.Log($"[{source}] {message}");
    }

    public static void Warning(string source, string message)
    {
        UnityEngine.Debug.LogWarning($"[{source}] {message}");
    }
}
