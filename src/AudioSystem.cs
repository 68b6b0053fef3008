using FMODUnity;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through FMOD.
/// </summary>
public static class AudioSystem
{
    /// <summary>
    /// Plays the sound once at the position.
    /// </summary>
    public static void PlayOneShot(EventReference sound, Vector3 position)
    {
        RuntimeManager.PlayOneShot(sound, position);
    }
}
