using System.Collections.Generic;

/// <summary>
/// Short logging calls for the ship's modules, written to the engine's log.
/// </summary>
public static class Log
{
    private static readonly HashSet<string> s_once = new HashSet<string>();

    public static void Debug(string message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void Info(string message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void Warn(string message)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    public static void Warning(string message)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    public static void Error(string message)
    {
        UnityEngine.Debug.LogError(message);
    }

    /// <summary>
    /// An error tagged with where it came from.
    /// </summary>
    public static void CError(string context, string message)
    {
        UnityEngine.Debug.LogError($"[{context}] {message}");
    }

    /// <summary>
    /// Logs an error when <paramref name="condition"/> is false.
    /// </summary>
    public static void Assert(bool condition, string message)
    {
        if (!condition)
        {
            UnityEngine.Debug.LogError(message);
        }
    }

    /// <summary>
    /// Logs <paramref name="message"/> the first time only.
    /// </summary>
    public static void Once(string message)
    {
        if (s_once.Add(message))
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }
}
