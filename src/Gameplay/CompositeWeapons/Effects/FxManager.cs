using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Plays the weapons' one-shot sounds and effects: a sound from the object it comes from, an
    /// effect made under the transform it belongs to.
    /// </summary>
    public class FxManager
    {
        private static FxManager instance;

        public static FxManager Instance => instance ??= new FxManager();

        /// <summary>
        /// Plays the clip once from the source object, adding an audio source to it when it has
        /// none; the requester is who asked for it.
        /// </summary>
        public void FireSfx(GameObject source, AudioClip clip, Object requester)
        {
            if (source == null || clip == null)
                return;

            var audioSource = source.GetComponent<AudioSource>();
            if (audioSource == null)
                audioSource = source.AddComponent<AudioSource>();
            audioSource.PlayOneShot(clip);
        }

        /// <summary>
        /// Makes the effect under the parent, at its position.
        /// </summary>
        public GameObject PlayVfx(GameObject effectPrefab, Transform parent)
        {
            if (effectPrefab == null)
                return null;

            return parent != null
                ? Object.Instantiate(effectPrefab, parent.position, parent.rotation, parent)
                : Object.Instantiate(effectPrefab);
        }
    }
}
