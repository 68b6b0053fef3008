/*
 * Plays an intro voice line through FMOD and shows its subtitles. It is reached through a static
 * instance. PlayMessageRoutine shows the subtitles, waits, then creates, configures and starts an
 * event instance. EndMessage undoes this: it hides the subtitles, signals and stops the instance,
 * and stops a stored routine. OnDestroy calls EndMessage.
 */
using System;
using System.Collections;
using FMOD;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace MainMenuIntro
{
    public class MainMenuIntroVoice : MonoBehaviour
    {
        public static MainMenuIntroVoice Instance { get; set; }
        
        [SerializeField]
        public EventReference voiceEventReference;

        [SerializeField]
        public SubtitlesUIController subtitles;
        
        public EVENT_CALLBACK _voiceCallback;
        public Coroutine _voiceRoutine;
        public EventInstance _currentEventInstance;
        
        public void Awake()
        {
            // Each Awake overwrites Instance, so if several exist, the last one to wake is used.
            Instance = this;
            _voiceRoutine = null;
        }

        public void HideSubtitles()
        {
            subtitles.HideSubtitles();
        }
        
        public void UpdateSubtitles(string voiceKey)
        {
            subtitles.ShowSubtitles(voiceKey);
        }
        
        public void PlayerSpeaker(string voiceKey)
        {
        }

        public void OnDestroy()
        {
            EndMessage();
        }

        public IEnumerator PlayMessageRoutine(string voiceKey)
        {
            UpdateSubtitles(voiceKey);
            
            // The subtitles appear one second before the audio starts.
            yield return new WaitForSeconds(1.0f);

            // Holding the delegate in a field keeps it reachable while FMOD's native side may call
            // it.
            _voiceCallback = VoiceEventCallback;
            
            _currentEventInstance = FMODUnity.RuntimeManager.CreateInstance(voiceEventReference);
            
            // Tell the sound that I want to create markers
            _currentEventInstance.setCallback(_voiceCallback, EVENT_CALLBACK_TYPE.TIMELINE_MARKER);
            
            // The parameter is set before start, so the event begins with it already applied.
            _currentEventInstance.setParameterByName("play", 1.0f);

            _currentEventInstance.start();
        }

        public void EndMessage()
        {
            HideSubtitles();
        
            _currentEventInstance.setParameterByName("stop", 1.0f);

            // ALLOWFADEOUT lets the event fade out rather than cut off at once.
            _currentEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

            // StopCoroutine runs only when a routine has been stored in _voiceRoutine.
            if (_voiceRoutine != null)
            {
                StopCoroutine(_voiceRoutine);
            }
        }
        
        /// <summary>
        /// Static and marked MonoPInvokeCallback so that native FMOD code can call it under AOT
        /// builds. It returns OK for every callback type.
        /// </summary>
        [MonoPInvokeCallback(typeof(EVENT_CALLBACK))]
        public static RESULT VoiceEventCallback( EVENT_CALLBACK_TYPE type, IntPtr instancePtr, IntPtr parameterPtr )
        {
            return RESULT.OK;
        }
    }
}
