// Stand-in for the Console Pro editor console asset (FlyingWorm): its debug helpers that watch
// values and log to a named filter. Here they write to the Unity log.
using System;
using UnityEngine;

/// <summary>
/// Console Pro's debug calls: watched values and filtered log lines.
/// </summary>
public static class ConsoleProDebug
{
    public static void Watch(string watchName, Func<string> value)
    {
        Debug.Log(watchName + ": " + (value != null ? value() : string.Empty));
    }

    public static void LogToFilter(string message, string filter)
    {
        Debug.Log("[" + filter + "] " + message);
    }
}
