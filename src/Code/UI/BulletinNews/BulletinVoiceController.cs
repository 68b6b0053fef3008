/*
 * Plays bulletin voice lines through FMOD Studio. PlaySpeakerEvent swaps in a key from the game
 * controller's special voice table when it finds an entry there. It then starts a coroutine that
 * waits a random delay, plus an extra one for breaking news, creates and starts an event instance,
 * registers it for muffling and passes the key to the subtitle callback. When FMOD destroys the
 * instance, the static callback raises EndedCallback on the controller's voice controller.
 * EndMessage stops a pending coroutine and releases the current instance.
 */
using System;
using System.Collections;
using FMOD;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Debug = UnityEngine.Debug;
using RESULT = FMOD.RESULT;
using Random = UnityEngine.Random;

namespace Code.UI.BulletinNews
{
    public partial class BulletinVoiceController : MonoBehaviour
    {
        [EventRef(MigrateTo = nameof(voiceEventReference))]
        [SerializeField] public string voiceEventName;
        [SerializeField] public EventReference voiceEventReference;

        [SerializeField] public float minimumDelayBetweenVoiceLines;
        [SerializeField] public float breakingNewsStartDelay;
        
        public Action EndedCallback { get; set; }

        public EVENT_CALLBACK _voiceCallback;
        public Coroutine _voiceRoutine;
        public EventInstance _currentEventInstance;

        public void Start()
        {
            // The delegate is kept in a field so it stays referenced while native FMOD can still
            // call it back.
            _voiceCallback = VoiceEventCallback;
            _currentEventInstance = new EventInstance();
        }
        public void PlaySpeakerEvent(string voiceKey, Action<string> subtitleStartCallback, bool isBreakingNewsDelay)
        {
            VoiceBreakingNewsLookup specialVoice = CurveGameController.instance.specialVoiceDictionary[voiceKey];
            if (specialVoice != null)
            {
                // The special key replaces voiceKey, and this path always skips the breaking-news
                // delay.
                string specialVoiceKey = specialVoice.voicePromiseKeys.Random();
                _voiceRoutine = StartCoroutine(PlayMessageRoutine(specialVoiceKey, subtitleStartCallback, false));
                return;
            }
            
            _voiceRoutine = StartCoroutine(PlayMessageRoutine(voiceKey, subtitleStartCallback, isBreakingNewsDelay));
        }

        public void OnDestroy()
        {
            // Destroying the object stops any pending line and releases the current instance.
            EndMessage();
        }

        public IEnumerator PlayMessageRoutine(string voiceKey, Action<string> subtitleStartCallback, bool isBreakingNews)
        {
            _currentEventInstance = new EventInstance();
            // The float Random.Range is inclusive. With minimumDelayBetweenVoiceLines 4, the wait
            // falls between 0 and 2 seconds, in scaled time.
            yield return new WaitForSeconds(Random.Range(0f,minimumDelayBetweenVoiceLines/2f));
            if (isBreakingNews)
            {
                yield return new WaitForSeconds(breakingNewsStartDelay);
            }

            // The event comes from voiceEventReference alone; voiceKey only reaches the subtitle
            // callback.
            _currentEventInstance = FMODUnity.RuntimeManager.CreateInstance(voiceEventReference);
            // Only DESTROYED is requested, so the static callback fires once, when FMOD destroys
            // this instance.
            _currentEventInstance.setCallback(_voiceCallback, EVENT_CALLBACK_TYPE.DESTROYED);
            CurveGameController.instance.muffleInstances.Add(_currentEventInstance);
            
            
            // Uses the bulletin location's enum value as the FMOD parameter; the curve parameters
            // below are fixed.
            _currentEventInstance.setParameterByName("Type", (int)CurveGameController.instance.CurrentBulletinLocation);
            _currentEventInstance.setParameterByName("Curve", 1);
            _currentEventInstance.setParameterByName("Curve2", 0);
            _currentEventInstance.setParameterByName("CurveNeg", 0);
            _currentEventInstance.setParameterByName("CurveNeg2", 0);
            
            
            _currentEventInstance.start();
            // Subtitles start right after the event starts, with the key chosen for this line.
            subtitleStartCallback(voiceKey);
            
        }

        public void EndMessage(bool ignoreCallback = false)
        {
            if (_voiceRoutine != null) 
                StopCoroutine(_voiceRoutine);
            // Released before its handle is cleared, so release acts on the instance.
            _currentEventInstance.release();
            // With ignoreCallback true, the struct keeps its handle after release.
            if(!ignoreCallback)
                _currentEventInstance.clearHandle();
        }
        
        /// <summary>
        /// Lets AOT platforms marshal this static method to native FMOD. Because it is static, it
        /// reaches state through CurveGameController.instance rather than this.
        /// </summary>
        [MonoPInvokeCallback(typeof(EVENT_CALLBACK))]
        public static RESULT VoiceEventCallback(FMOD.Studio.EVENT_CALLBACK_TYPE type, IntPtr instancePtr, IntPtr parameterPtr)
        {
            if (type == FMOD.Studio.EVENT_CALLBACK_TYPE.DESTROYED)
            {
                // The callback is raised on the controller's _voiceController, not necessarily on
                // the component that started the event.
                CurveGameController.instance._voiceController.EndedCallback?.Invoke();
                // This wraps the pointer FMOD passes in a new local struct, separate from the
                // _currentEventInstance field.
                var _currentEventInstance = new EventInstance(instancePtr);

                _currentEventInstance.clearHandle();
                _currentEventInstance.release();
            }

            return RESULT.OK;
        }
    }
}
