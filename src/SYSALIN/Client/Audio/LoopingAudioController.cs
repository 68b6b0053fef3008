using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// These Song emitters will have a trigger threshold and once reaching that threshold once it will start increasing
    /// playback speed with each interval. The interval is a float [0, 1] and will cap the pitch at 2X if the interval
    /// was never decreased or was decreased to allow the full even increment.
    /// </summary>
    public class LoopingAudioController : MonoBehaviour
    {
        [SerializeField] public StudioEventEmitter loopingEmitter;
        [SerializeField] public float decreasePerSec = 0.015f;
        [SerializeField] public float maxIntervalSeconds = 1f;
        public float _triggerValue;
        public float _lastTriggerTime;

        public void Update()
        {
            // Decays the trigger value steadily; at 0.015 per second a full 1.0 takes about 67
            // seconds to drain.
            _triggerValue = MathUtility.Decrease(_triggerValue, decreasePerSec * Time.deltaTime);
        }

        public void Trigger()
        {
            // If too much time has passed between triggers, reset trigger collection to make a smooth transition in music.
            if (Time.time >= 3 + _lastTriggerTime)
            {
                if (!loopingEmitter.EventInstance.isValid())
                {
                    // Play creates the instance when none exists yet; otherwise the existing
                    // instance is restarted.
                    loopingEmitter.Play();
                }
                else
                {
                    loopingEmitter.EventInstance.start();
                }
                _triggerValue = 0f;
            }
            
            // Increase incoming trigger collections by amount needed to push it to some interval amount.
            _triggerValue = MathUtility.Increase(_triggerValue, maxIntervalSeconds);
            _lastTriggerTime = Time.time;
            // Pitch is set on every trigger, including the restart path, so decay only shows on
            // the next trigger.
            loopingEmitter.EventInstance.setPitch(1f + _triggerValue);
        }
    }
}
