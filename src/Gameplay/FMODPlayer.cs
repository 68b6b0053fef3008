using FMODUnity;

namespace Gameplay
{
    /// <summary>
    /// Plays FMOD sounds set up on emitters as one-shots.
    /// </summary>
    public static class FMODPlayer
    {
        /// <summary>
        /// Plays the emitter's event once at the emitter's position; a missing emitter or an
        /// emitter without an event plays nothing.
        /// </summary>
        public static void PlayOneShot(StudioEventEmitter emitter)
        {
            if (emitter == null || emitter.EventReference.IsNull)
            {
                return;
            }
            RuntimeManager.PlayOneShot(emitter.EventReference, emitter.transform.position);
        }
    }
}
