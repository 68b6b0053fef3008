using System;
using UnityEngine;

/// <summary>
/// Follows who speaks in the voice chat, for the subtitles and the speaking markers.
/// </summary>
public class SubtitlesVoiceController : MonoBehaviour
{
    /// <summary>
    /// Told the cloud id of a speaker and whether they now speak.
    /// </summary>
    public static event Action<string, bool> onSpeakingStatusChanged;

    /// <summary>
    /// Reports that the speaker of the cloud id started or stopped speaking.
    /// </summary>
    public static void SetSpeakingStatus(string cloudId, bool speaking)
    {
        onSpeakingStatusChanged?.Invoke(cloudId, speaking);
    }
}
