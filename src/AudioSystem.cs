using FMODUnity;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through FMOD.
/// </summary>
public static partial class AudioSystem
{
    /// <summary>
    /// Plays the sound once at the position.
    /// </summary>
    public static void PlayOneShot(EventReference sound, Vector3 position)
    {
        RuntimeManager.PlayOneShot(sound, position);
    }

    /// <summary>
    /// Plays a delayed sound's event once at the point (the world origin for UI sounds, which
    /// FMOD plays without position); a sound with no event set plays nothing.
    /// </summary>
    public static void PlayAtPoint(DelayedAudio audio, Vector3 point = default)
    {
        if (audio == null || audio.fmod.IsNull)
        {
            return;
        }
        PlayOneShot(audio.fmod, point);
    }
}
