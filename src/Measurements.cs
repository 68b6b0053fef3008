using UnityEngine;

/// <summary>
/// Counts of session events for the performance and connection measurements.
/// </summary>
public static class Measurements
{
    public static int LobbyJoinCount { get; private set; }

    /// <summary>
    /// Seconds since start-up at the last lobby join; -1 before the first.
    /// </summary>
    public static float LastLobbyJoinTime { get; private set; } = -1f;

    public static void OnLobbyJoined()
    {
        LobbyJoinCount++;
        LastLobbyJoinTime = Time.realtimeSinceStartup;
    }
}
