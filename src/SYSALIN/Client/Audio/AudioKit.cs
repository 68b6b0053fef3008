using FMODUnity;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Sound helpers that play events by their path.
    /// </summary>
    public static class AudioKit
    {
        /// <summary>
        /// Plays the event at <paramref name="path"/> once at <paramref name="position"/> and
        /// hands back the playing sound.
        /// </summary>
        public static SoundBankInstance PlayOneShotSoundEffect(string path, Vector3 position)
        {
            return SoundSystem.PlayOneShot(EventReference.Find(path), position);
        }
    }
}
