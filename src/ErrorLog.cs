using UnityEngine;

/// <summary>
/// Writes errors the game detects itself, such as desynced state, to the error log.
/// </summary>
public static class ErrorLog
{
    public static void Write(string message)
    {
        Debug.LogError(message);
    }

    public static void Log(string message)
    {
        Debug.LogError(message);
    }
}
