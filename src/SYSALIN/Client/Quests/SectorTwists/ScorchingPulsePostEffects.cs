/*
 * Drives an HDRP Volume's weight from a parent ScorchingPulse, so the screen effect tracks how
 * close the ship is to the sun. The warning event (only when _earlyVolumeOnUI is set) or the
 * effect event enables the volume and arms a fade-in flag. The next Update sets the weight from
 * distance and then starts a fade-out that walks the curve from its second key's time down to
 * zero. After that the volume is disabled.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

namespace SYSALIN.Client.Quests.SectorTwists
{
    public class ScorchingPulsePostEffects : MonoBehaviour
    {
        [SerializeField]
        public ScorchingPulse ScorchingPulse;

        [SerializeField]
        public AnimationCurve solarFlareCurve;

        [SerializeField] public float fadeOutDuration;
        [SerializeField] [Range(0, 1)] public float insideMaxWeight;

        [Header("HDRP Volume")]
        [SerializeField]
        public Volume volume;
        public float _timer;    
        public bool _isActive;
        /// <summary>
        /// Armed by the event handlers and cleared by the next Update, so the distance-based weight
        /// is applied for one frame per event.
        /// </summary>
        public bool _isVolumeFadingIn = false;
        /// <summary>
        /// Position on solarFlareCurve while fading out, counted down to zero.
        /// </summary>
        public float _currentFadeDuration = 0;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Handlers are added here and removed in OnDisable, so repeated enables do not stack
            // subscriptions; a SectorTwist must exist on this object or a parent.
            SectorTwist twist = GetComponentInParent<SectorTwist>();
            twist.OnWarningState += OnWarningState;
            twist.OnEffectApplied += OnEffectApplied;
            volume.enabled = false;
            this._currentFadeDuration = 0;
            this._isVolumeFadingIn = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            SectorTwist twist = GetComponentInParent<SectorTwist>();
            twist.OnWarningState -= OnWarningState;
            twist.OnEffectApplied -= OnEffectApplied;
            volume.enabled = false;
            this._currentFadeDuration = 0;
            this._isVolumeFadingIn = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Reset()
        {
            ScorchingPulse = GetComponentInParent<ScorchingPulse>();
            
            if (volume == null)
                volume = GetComponentInChildren<Volume>();

            volume.weight = 0f;
            volume.enabled = false;
            this._currentFadeDuration = 0;
            this._isVolumeFadingIn = false;
        }

        //Give feedback to player about entering the Solar Flare
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnWarningState(SectorTwist t)
        {
            if (ScorchingPulse._earlyVolumeOnUI)
            {
                this._isVolumeFadingIn = true;
                volume.enabled = true;
            }
        }

        //Give feedback to player about being inside of the Solar Flare
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEffectApplied(SectorTwist t)
        {
            this._isVolumeFadingIn = true;
            volume.enabled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (this._isVolumeFadingIn)
            {
                // With sunRadius 10: at 40 or more the weight is left unchanged, below 25 it is
                // insideMaxWeight, and at 32.5 InverseLerp(40, 25, 32.5) gives 0.5, so the weight
                // is the curve's value at 0.5.
                if (ScorchingPulse.DistanceFromShipToSun < ScorchingPulse.sunRadius*4)
                {
                    if(ScorchingPulse.DistanceFromShipToSun < ScorchingPulse.sunRadius*2.5f)
                        volume.weight = insideMaxWeight;
                    else
                        volume.weight =
                            solarFlareCurve.Evaluate(
                                Mathf.InverseLerp(ScorchingPulse.sunRadius * 4, ScorchingPulse.sunRadius*2.5f,
                                    ScorchingPulse.DistanceFromShipToSun));
                }
                // The fade always starts at the second key's time, whatever the distance, so the
                // curve needs at least two keys.
                this._currentFadeDuration = solarFlareCurve.keys[1].time;
                this._isVolumeFadingIn = false;
            }
            else if (this._currentFadeDuration > 0)
            {
                // The countdown takes about keys[1].time * fadeOutDuration seconds; a key time of
                // 1 with a duration of 3 drains over about 3 seconds.
                this._currentFadeDuration -= Time.deltaTime / this.fadeOutDuration;
                this.volume.weight = solarFlareCurve.Evaluate(this._currentFadeDuration);
            }
            else
            {
                // Reached once the countdown passes zero; the volume stays off until the next
                // event.
                this._isVolumeFadingIn = false;
                this._currentFadeDuration = 0;
                this.volume.weight = 0;
                volume.enabled = false;
            }
        }
    }
}
