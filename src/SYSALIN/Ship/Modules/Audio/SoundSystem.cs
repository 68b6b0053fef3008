using FMODUnity;
using UnityEngine;

/// <summary>
/// Plays sound events in the world through the audio engine.
/// </summary>
public partial class SoundSystem
{
    /// <summary>
    /// Plays <paramref name="sound"/> once at <paramref name="position"/>.
    /// </summary>
    public static SoundBankInstance PlayOneShot(EventReference sound, Vector3 position)
    {
        var instance = RuntimeManager.CreateInstance(sound);
        instance.set3DAttributes(position.To3DAttributes());
        instance.start();
        return new SoundBankInstance(instance);
    }

    /// <summary>
    /// Plays <paramref name="sound"/> for the player at <paramref name="source"/>'s place, at
    /// the given volume and pitch, starting <paramref name="startOffset"/> seconds into the event.
    /// </summary>
    public static SoundBankInstance PlayForPlayer(GameObject source, EventReference sound, Vector3 position, Quaternion rotation, float volume, float startOffset, float pitch)
    {
        var played = PlayOneShot(sound, position);
        played.setVolume(volume);
        played.Instance.setPitch(pitch);
        played.Instance.setTimelinePosition(Mathf.RoundToInt(startOffset * 1000f));
        return played;
    }
}
