using UnityEngine;

/// <summary>
/// Log lines of the weapons and turrets.
/// </summary>
public static class BangLog
{
    public static void Log(string message)
    {
        Debug.Log("[Bang] " + message);
    }
}
