using System;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// A sound effect set in the inspector: the FMOD event and the volume it plays at.
    /// </summary>
    [Serializable]
    public partial class SFX
    {
        [SerializeField]
        public EventReference Event;

        [SerializeField]
        public float Volume = 1f;

        public bool IsNull => Event.IsNull;

        /// <summary>
        /// Plays the event once at the position; nothing when no event is set.
        /// </summary>
        public void PlayOneShot(Vector3 position)
        {
            if (IsNull)
            {
                return;
            }

            var instance = RuntimeManager.CreateInstance(Event);
            instance.set3DAttributes(position.To3DAttributes());
            instance.setVolume(Volume);
            instance.start();
            instance.release();
        }
    }
}
