using System;
using FMODUnity;
using UnityEngine;

namespace UI.Core.Audio
{
    [Serializable]
    public class UIAudioEventRef
    {
        public ESoundType SoundType;
        public string Key;

        /// <summary>
        /// Legacy FMOD path; migration moves it into EventNameReference, so keep that name.
        /// </summary>
        [SerializeField]
        [EventRef(MigrateTo = "EventNameReference")]
        public string EventName;

        [SerializeField]
        public EventReference EventNameReference;

        public enum ESoundType
        {
            Click,
            Hover
        }
    }
}
