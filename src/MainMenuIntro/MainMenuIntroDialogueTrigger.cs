/*
 * Each time the object is enabled, it hands a non-empty speaker event to the shared
 * MainMenuIntroVoice. This relies on Instance having been set.
 */
using SYSALIN.Client.Audio;
using UnityEngine;

namespace MainMenuIntro
{
    public class MainMenuIntroDialogueTrigger : MonoBehaviour
    {
        [SerializeField, SpeakerEvent]
        public string speakerEvent;

        public void OnEnable()
        {
            if (!string.IsNullOrEmpty(speakerEvent))
            {
                MainMenuIntroVoice.Instance.PlayerSpeaker(speakerEvent);
            }
        }
    }
}
