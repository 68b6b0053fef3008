using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Whether each player's voice chat microphone is muted, by the player's object.
/// </summary>
public static class PlayerVoiceChat
{
    public static readonly HashSet<GameObject> _muted = new HashSet<GameObject>();

    public static void Mute(GameObject player, bool mute)
    {
        if (player == null)
            return;
        if (mute)
            _muted.Add(player);
        else
            _muted.Remove(player);
    }

    public static bool IsMuted(GameObject player) => player != null && _muted.Contains(player);
}
