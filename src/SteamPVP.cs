using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's server messages (players joining, leaving, renamed), kept in the order sent.
/// </summary>
public static class SteamPVP
{
    public static readonly List<string> ServerMessages = new List<string>();

    public static void SendServerMessage(string message)
    {
        ServerMessages.Add(message);
        Debug.Log("[server] " + message);
    }
}
