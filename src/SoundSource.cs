using FMOD.Studio;
using FMODUnity;
using UnityEngine;

/// <summary>
/// Plays FMOD one-shot sounds by event path, with a volume, a pitch shift and a start offset.
/// </summary>
public static class SoundSource
{
    /// <summary>
    /// Plays the event once at the position: volume (1 = as authored), pitchShift added to the
    /// normal pitch of 1 (0 = unchanged), startOffset in seconds into the event's timeline (0 = from the start).
    /// </summary>
    public static void PlayOneShot(string path, float volume, float pitchShift, float startOffset, Vector3 position)
    {
        EventInstance instance = RuntimeManager.CreateInstance(path);
        instance.setVolume(volume);
        instance.setPitch(1f + pitchShift);
        if (startOffset > 0f)
        {
            instance.setTimelinePosition(Mathf.RoundToInt(startOffset * 1000f));
        }
        instance.set3DAttributes(position.To3DAttributes());
        instance.start();
        instance.release();
    }
}
