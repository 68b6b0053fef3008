using System;
using FMODUnity;
using UnityEngine;
using UnityEngine.UIElements;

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

        /// <summary>
        /// The table this sound came from; Undefined for a local (per-document) table.
        /// </summary>
        [SerializeField]
        public AudioTableType Source = AudioTableType.Undefined;

        /// <summary>
        /// Fade timings that go with the sound; terminal screens fade their panels with the click
        /// sound's easings.
        /// </summary>
        [SerializeField]
        public UIAudioEasings easings = new UIAudioEasings();

        public ESoundType Type => SoundType;
        public string Name => Key;

        public enum ESoundType
        {
            Click,
            Hover,
            None
        }

        /// <summary>
        /// Plays the event once; the reference wins over the legacy path; nothing when neither is
        /// set.
        /// </summary>
        public void PlayOneShot()
        {
            if (!EventNameReference.IsNull)
            {
                RuntimeManager.PlayOneShot(EventNameReference);
            }
            else if (!string.IsNullOrEmpty(EventName))
            {
                RuntimeManager.PlayOneShot(EventName);
            }
        }

        /// <summary>
        /// Gives this sound to the element; list sounds give it to each item instead.
        /// </summary>
        public virtual void AssignListEvents(VisualElement ve)
        {
            UIAudioProvider.AddSoundAction(ve, this);
        }
    }

    /// <summary>
    /// A sound meant for every item of a list: it is attached to each child of the list element.
    /// </summary>
    [Serializable]
    public class UIAudioListEventRef : UIAudioEventRef
    {
        public override void AssignListEvents(VisualElement ve)
        {
            foreach (var item in ve.Children())
            {
                UIAudioProvider.AddSoundAction(item, this);
            }
        }
    }

    /// <summary>
    /// Fade in and out durations (seconds) and curves that go with a UI sound.
    /// </summary>
    [Serializable]
    public class UIAudioEasings
    {
        public float easeInTime = 0.2f;
        public AnimationCurve easeInCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        public float easeOutTime = 0.2f;
        public AnimationCurve easeOutCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    }
}
