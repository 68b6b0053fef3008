using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// Small sound helpers for the power systems.
    /// </summary>
    public static class AudioUtility
    {
        /// <summary>
        /// Plays one of the clips, picked at random, on the source; nothing without clips or source.
        /// </summary>
        public static void PlayRandomSoundByArray(AudioClip[] clips, AudioSource source)
        {
            if (clips == null || clips.Length == 0 || source == null)
            {
                return;
            }
            var clip = clips[Random.Range(0, clips.Length)];
            if (clip != null)
            {
                source.PlayOneShot(clip);
            }
        }
    }
}
