/*
 * Plays an FMOD event from a GameObject in two ways: as a one-shot attached to the object, or
 * through one reusable event instance that respects a cooldown. StopAllAudioAtCurrentTransform and
 * OnDestroy stop that instance immediately and release it. Neither affects one-shots that are
 * still playing.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
    public class TriggeredSound : MonoBehaviour
    {
        [SerializeField]
        private float minCooldown;
        [SerializeField]
        private float randomDelay;
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("soundName")]
        [EventRef(MigrateTo = "soundEventReference")]
        private string soundEvent;
        [SerializeField]
        private EventReference soundEventReference;
        [SerializeField]
        private float startDelay;

        /// <summary>
        /// Time.time before which PlayPrimarySound ignores calls. Only PlayPrimarySound uses this
        /// cooldown.
        /// </summary>
        private float cooldownTimeStamp = 0;
        private EventInstance soundEventInstance;

        public void OnDestroy()
        {
            soundEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            soundEventInstance.release();
        }

        public void PlaySoundAtCurrentTransform()
        {
            if (soundEventReference.IsNull)
                return;

            RuntimeManager.PlayOneShotAttached(soundEventReference, gameObject);
        }

        public void StopAllAudioAtCurrentTransform()
        {
            soundEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            soundEventInstance.release();
        }

        public void PlayPrimarySound()
        {
            if (soundEventReference.IsNull)
                return;

            if (Time.time < cooldownTimeStamp)
                return;

            // Reset event if it's not playing
            PLAYBACK_STATE pbState;
            soundEventInstance.getPlaybackState(out pbState);

            // A playing instance is started again rather than replaced, so this component holds
            // one primary instance at a time.
            if (pbState != PLAYBACK_STATE.PLAYING)
            {
                soundEventInstance.release();
                soundEventInstance = RuntimeManager.CreateInstance(soundEventReference);
            }

            soundEventInstance.start();
            // Example: with minCooldown 0.5, a call at Time.time 10 blocks further calls until
            // 10.5.
            cooldownTimeStamp = Time.time + minCooldown;
        }
    }
}
