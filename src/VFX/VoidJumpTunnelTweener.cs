/*
 * Drives the void-jump tunnel visuals from global jump-state messages. Entering handlers show the
 * renderer, fire an animator trigger with a duration, choose the stable or unstable light, tween
 * the reflection probe and show particles; exit handlers turn the lights off and mostly fire
 * Inactive. Leaving travel hides the renderer 3 s later through a delayed Invoke, which any
 * entering handler cancels. While the animation is active, Update writes twist frequency and an
 * accumulated time value into the material, ramping speed up during spin-up and down during
 * approach. Start subscribes and syncs with the current jump state; OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using VFX.Lights;
using Gameplay.Ship.VoidJump;
using SYSALIN.Space;
using SYSALIN.Network;

namespace VFX
{
    public class VoidJumpTunnelTweener : MonoBehaviour
    {
        /// <summary>
        /// Instance copy taken from Renderer.material in Start, so Update's writes affect only this
        /// tunnel renderer.
        /// </summary>
        public Material _tunnelMaterial;
        /// <summary>
        /// Collects the Start subscriptions so OnDestroy can remove them all at once.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new();
        public VoidJumpSystem _voidJumpSystem;
        /// <summary>
        /// Gates Update; every handler that shows or hides the tunnel sets it in step with
        /// tunnelRenderer.enabled.
        /// </summary>
        public bool _isAnimationActive = false;

        [SerializeField, Required]
        public EnvironmentFlickeringLightSource lightSource_Stable;
        [SerializeField, Required]
        public EnvironmentFlickeringLightSource lightSource_Unstable;
        [SerializeField] 
        public ReflectionProbeTweener refProbe;

        [SerializeField] public Transform particleGroup;
        
        [SerializeField, Required]
        public Animator   tunnelAnimator;
        [SerializeField, Required]
        public Renderer   tunnelRenderer;
        [SerializeField] 
        public float rotationSpeed;
        [SerializeField] 
        public AnimationCurve speedUpCurve;
        [SerializeField] 
        public AnimationCurve speedDownCurve;
        /// <summary>
        /// Bounds of _timeMultiplier, interpolated by speedVal / 12 in Update.
        /// </summary>
        [SerializeField] 
        public float maxTimeMultiplier;
        [SerializeField] 
        public float minTimeMultiplier;
        [SerializeField] 
        public float oscillateMultiplier;

        /// <summary>
        /// Accumulated shader time; adding a scaled delta each frame keeps Time_ continuous when
        /// the speed changes, whereas scaling Time.time directly would jump.
        /// </summary>
        public float _animTime;

        public bool _speedUp;
        /// <summary>
        /// Remaining and starting spin-up ramp time; Update counts the first down to zero.
        /// </summary>
        public float _speedUpDuration;
        public float _speedUpStartingDuration;
        public bool _speedDown;
        public float _speedDownDuration;
        public float _speedDownStartingDuration;
        /// <summary>
        /// Ramp factor in Update's time advance, kept in [0, 1]; handlers reset it to 0 so motion
        /// eases back in.
        /// </summary>
        public float _speedMultiplier;
        public float _timeMultiplier;

        public static readonly int Inactive                = Animator.StringToHash("Inactive");
        public static readonly int StableTunnel            = Animator.StringToHash("StableTunnel");
        public static readonly int Approaching             = Animator.StringToHash("Approaching");
        public static readonly int ApproachingDuration     = Animator.StringToHash("ApproachingDuration");
        public static readonly int SpinDown                = Animator.StringToHash("SpinDown");
        public static readonly int SpinDownDuration        = Animator.StringToHash("SpinDownDuration");
        public static readonly int SpinUp                  = Animator.StringToHash("SpinUp");
        public static readonly int SpinUpDuration          = Animator.StringToHash("SpinUpDuration");
        public static readonly int UnstableTunnel          = Animator.StringToHash("UnstableTunnel");
        public static readonly int UnstableTunnelDuration  = Animator.StringToHash("UnstableTunnelDuration");
        public static readonly int Interdiction            = Animator.StringToHash("Interdiction");
        public static readonly int InterdictionDuration    = Animator.StringToHash("InterdictionDuration");
        public static readonly int TwistFrequency          = Shader.PropertyToID("_TwistFrequency");
        public static readonly int Time_ID                 = Shader.PropertyToID("Time_");
        public static readonly int StableTunnelEaseInDuration = Animator.StringToHash("StableTunnelEaseInDuration");

        /// <summary>
        /// Ease-in time handed to the animator on entering the stable tunnel; leaving sets it back
        /// to 0.
        /// </summary>
        public static readonly float STABLE_EASE_IN_DURATION = 5.0f;

        public void Start()
        {
            _tunnelMaterial = tunnelRenderer.material;
            
            // Each jump-state message maps to one handler; the previous-state message runs the
            // exit handler for the state being left.
            _listeners
                .Add(GlobalMessagePool.Listen<IdleVoidJumpStateMessage>(message => OnInactiveEntered()))
                .Add(GlobalMessagePool.Listen<StableTunnelJumpStateMessage>(message => OnJumpTravellingStableEntered()))
                .Add(GlobalMessagePool.Listen<NotStableTunnelJumpStateMessage>(message => OnJumpTravellingStableExited()))
                .Add(GlobalMessagePool.Listen<PartOfVoidJumpStateMessage>(message => OnJumpTravellingEntered()))
                .Add(GlobalMessagePool.Listen<EndRunMessage>(message => OnEndRunExit()))
                .Add(GlobalMessagePool.Listen<NotPartOfVoidJumpStateMessage>(message => OnJumpTravellingExited()))
                .Add(GlobalMessagePool.Listen<SpinningUpJumpStateMessage>(message => OnJumpSpinningUpEntered()))
                .Add(GlobalMessagePool.Listen<NotSpinningUpJumpStateMessage>(message => OnJumpSpinningUpExited()))
                .Add(GlobalMessagePool.Listen<ApproachingDestinationJumpStateMessage>(message => OnJumpApproachingDestinationEntered()))
                .Add(GlobalMessagePool.Listen<NotApproachingDestinationJumpStateMessage>(message => OnJumpApproachingDestinationExited()))
                .Add(GlobalMessagePool.Listen<SpinningDownJumpStateMessage>(message => OnSpinningDownEntered()))
                .Add(GlobalMessagePool.Listen<NotSpinningDownJumpStateMessage>(message => OnSpinningDownExited()))
                .Add(GlobalMessagePool.Listen<UnstableTunnelJumpStateMessage>(message => OnTravellingUnstableEntered()))
                .Add(GlobalMessagePool.Listen<NotUnstableTunnelJumpStateMessage>(message => OnTravellingUnstableExited()))
                .Add(GlobalMessagePool.Listen<PreviousStateRelevantJumpStateChangedMessage>(message => OnPreviousStateRelevantJumpStateChanged(message.playerShip, message.activeState, message.previousState)))
                .Add(GlobalMessagePool.Listen<InterdictedJumpStateMessage>(message => OnInterdictedEntered()))
                .Add(GlobalMessagePool.Listen<NotInterdictedJumpStateMessage>(message => OnInterdictedExited()));

            // A tunnel that starts during a jump shows the stage the jump is in.
            _voidJumpSystem = VoidJumpSystem.LocalInstance;
            // Without a local void-jump system, the tunnel stays as the scene left it until a
            // message arrives.
            if (_voidJumpSystem != null)
                SetStartingState(_voidJumpSystem.ActiveState);
        }

        public void OnDestroy()
        {
            _listeners.UnsubscribeAll();
        }

        /// <summary>
        /// Plays the approach with a 10 s duration; the spin-up time left is moved into
        /// _speedMultiplier, and the spin-up ramp ends.
        /// </summary>
        public void OnEndRunEnter()
        {
            tunnelAnimator.SetTrigger(Approaching);
            tunnelAnimator.SetFloat(ApproachingDuration, 10f);

            _speedMultiplier = _speedUpDuration;
            _speedUpDuration = 0f;
        }

        public void OnEndRunExit()
        {
            // The renderer stays on for 3 s while the Inactive trigger plays;
            // DelayAnimationDisabling then hides it, unless an entering handler cancels the call
            // first.
            Invoke(nameof(DelayAnimationDisabling), 3f);

            tunnelAnimator.SetTrigger(Inactive);
            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);
            particleGroup.gameObject.SetActive(false);
        }

        public void OnInactiveEntered()
        {
            // Hides at once, without the 3 s delay, and clears lights and particles.
            tunnelRenderer.enabled = _isAnimationActive = false;
            
            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);
            particleGroup.gameObject.SetActive(false);
        }

        public void OnJumpTravellingStableEntered()
        {
            // Unlike the other entering handlers, it fires no trigger and leaves the speed fields
            // alone; it only sets the ease-in time and the shared show steps.
            tunnelAnimator.SetFloat(StableTunnelEaseInDuration, STABLE_EASE_IN_DURATION);
            tunnelRenderer.enabled = _isAnimationActive = true;

            // CancelInvoke stops a hide scheduled by an earlier exit from turning the tunnel off
            // while this stage runs.
            CancelInvoke(nameof(DelayAnimationDisabling));
            lightSource_Stable.SetActive(true);
            lightSource_Unstable.SetActive(false);

            refProbe.Tween(Gameplay.Space_Bounds.SpaceZones.InterstellarClusters);
            
            lightSource_Stable.CreateDefault();
            
            particleGroup.gameObject.SetActive(true);
        }
        
        public void OnJumpTravellingStableExited()
        {
            tunnelAnimator.SetFloat(StableTunnelEaseInDuration, 0.0f);

        }

        public void OnJumpTravellingEntered()
        {
            tunnelRenderer.enabled = _isAnimationActive = true;

            CancelInvoke(nameof(DelayAnimationDisabling));
            tunnelAnimator.SetTrigger(StableTunnel);

            lightSource_Stable.SetActive(true);
            lightSource_Unstable.SetActive(false);

            refProbe.Tween(Gameplay.Space_Bounds.SpaceZones.InterstellarClusters);
            
            lightSource_Stable.CreateDefault();
            
            particleGroup.gameObject.SetActive(true);

            // Zeroing _speedMultiplier and the spin-up time makes the time advance restart from
            // rest and climb at rotationSpeed.
            _speedMultiplier = 0f;
            _speedUpDuration = 0f;
        }

        public void OnJumpTravellingExited()
        {
            // Like OnEndRunExit, but leaves the particles on.
            Invoke(nameof(DelayAnimationDisabling), 3f);

            tunnelAnimator.SetTrigger(Inactive);
            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);
        }

        public void OnJumpSpinningUpEntered()
        {
            // One 2 s value drives both the animator's SpinUpDuration and the Update ramp, so they
            // finish together.
            const float DURATION = 2f;

            tunnelRenderer.enabled = _isAnimationActive = true;

            CancelInvoke(nameof(DelayAnimationDisabling));
            tunnelAnimator.SetTrigger(SpinUp);
            tunnelAnimator.SetFloat(SpinUpDuration, DURATION);

            lightSource_Stable.SetActive(true);
            lightSource_Unstable.SetActive(false);

            refProbe.Tween(Gameplay.Space_Bounds.SpaceZones.InterstellarClusters);
            
            lightSource_Stable.CreateDefault();
            
            particleGroup.gameObject.SetActive(true);

            _speedUpDuration = DURATION;
            _speedUpStartingDuration = DURATION;
            // A _speedMultiplier of 2 is clamped to 1 on the next Update, so the time advance runs
            // at full rate from the start of spin-up.
            _speedMultiplier = DURATION;
        }

        public void OnJumpSpinningUpExited()
        {
            // Zero durations end any ramp in progress, and the Inactive trigger plays; the
            // renderer stays on.
            const float DURATION = 0f;

            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);

            tunnelAnimator.SetFloat(SpinUpDuration, DURATION);
            _speedUpDuration = DURATION;

            tunnelAnimator.SetTrigger(Inactive);
        }

        public void OnJumpApproachingDestinationEntered()
        {
            const float DURATION = 2f;

            tunnelRenderer.enabled = _isAnimationActive = true;

            CancelInvoke(nameof(DelayAnimationDisabling));
            tunnelAnimator.SetTrigger(Approaching);
            tunnelAnimator.SetFloat(ApproachingDuration, DURATION);

            lightSource_Stable.SetActive(true);
            lightSource_Unstable.SetActive(false);

            refProbe.Tween(Gameplay.Space_Bounds.SpaceZones.InterstellarClusters);
            
            lightSource_Stable.CreateDefault();
            
            particleGroup.gameObject.SetActive(true);

            // Starts the 2 s speed-down ramp; Update only runs it once no spin-up time remains.
            _speedDownDuration = DURATION;
            _speedDownStartingDuration = DURATION;
        }

        public void OnJumpApproachingDestinationExited()
        {
            const float DURATION = 0f;

            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);

            tunnelAnimator.SetFloat(ApproachingDuration, DURATION);
            _speedDownDuration = DURATION;

            tunnelAnimator.SetTrigger(Inactive);
        }

        public void OnSpinningDownEntered()
        {
            const float DURATION = 2f;

            tunnelRenderer.enabled = _isAnimationActive = true;

            CancelInvoke(nameof(DelayAnimationDisabling));
            // Spin-down plays the animator state only; no speed ramp field is set here.
            tunnelAnimator.SetTrigger(SpinDown);
            tunnelAnimator.SetFloat(SpinDownDuration, DURATION);

            lightSource_Stable.SetActive(true);
            lightSource_Unstable.SetActive(false);

            refProbe.Tween(Gameplay.Space_Bounds.SpaceZones.InterstellarClusters);

            lightSource_Stable.CreateDefault();
            
            particleGroup.gameObject.SetActive(true);
        }

        public void OnSpinningDownExited()
        {
            const float DURATION = 0f;

            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);

            tunnelAnimator.SetFloat(SpinDownDuration, DURATION);
            _speedDownDuration = DURATION;

            tunnelAnimator.SetTrigger(Inactive);
        }

        /// <summary>
        /// Target of the delayed Invoke calls; turns off both the renderer and Update's animation.
        /// </summary>
        public void DelayAnimationDisabling()
        {
            tunnelRenderer.enabled = _isAnimationActive = false;
        }

        public void OnTravellingUnstableEntered()
        {
            // Unstable variant: switches to the unstable light source, with no speed ramp.
            tunnelRenderer.enabled = _isAnimationActive = true;

            CancelInvoke(nameof(DelayAnimationDisabling));
            tunnelAnimator.SetTrigger(UnstableTunnel);
            tunnelAnimator.SetFloat(UnstableTunnelDuration, 2f);

            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(true);

            refProbe.Tween(Gameplay.Space_Bounds.SpaceZones.InterstellarClusters);

            lightSource_Unstable.CreateDefault();
            
            particleGroup.gameObject.SetActive(true);
        }
        
        public void OnTravellingUnstableExited()
        {
            // Hides at once, without the 3 s delay, and leaves the particle group as it was.
            tunnelRenderer.enabled = _isAnimationActive = false;

            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);
        }

        public void OnPreviousStateRelevantJumpStateChanged(PlayerControlledShip playerShip, VoidJumpState activeState, VoidJumpState previousState)
        {
            // Logs the state being left to the Unity console, then runs its exit handler; states
            // with no case do nothing.
            print(previousState);
            
            switch (previousState)
            {
                case VoidJumpState.StableTunnel:
                {
                    OnJumpTravellingStableExited();
                } break;
                
                case VoidJumpState.TravellingKeepingDirectionToDestination:
                {
                    OnJumpTravellingExited();
                } break;
                
                case VoidJumpState.SpinningUp:
                {
                    OnJumpSpinningUpExited();
                } break;
                
                case VoidJumpState.ApproachingDestination:
                {
                    OnJumpApproachingDestinationExited();
                } break;
                
                case VoidJumpState.SpinningDown:
                {
                    OnSpinningDownExited();
                } break;
                
                case VoidJumpState.UnstableTunnel:
                {
                    OnTravellingUnstableExited();
                } break;
                
                case VoidJumpState.Interdicted:
                {
                    OnInterdictedExited();
                } break;
            }
        }
        
        public void OnInterdictedEntered()
        {
            // The interdiction animation runs for 3 s, using the unstable light source.
            float d = 3.0f;
            tunnelRenderer.enabled = _isAnimationActive = true;

            CancelInvoke(nameof(DelayAnimationDisabling));
            tunnelAnimator.SetTrigger(Interdiction);
            tunnelAnimator.SetFloat(InterdictionDuration, d);

            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(true);

            refProbe.Tween(Gameplay.Space_Bounds.SpaceZones.InterstellarClusters);
            
            lightSource_Unstable.CreateDefault();
            particleGroup.gameObject.SetActive(true);
        }
        
        public void OnInterdictedExited()
        {
            // Hides the renderer, lights and particles at once.
            tunnelRenderer.enabled = _isAnimationActive = false;
            
            lightSource_Stable.SetActive(false);
            lightSource_Unstable.SetActive(false);
            particleGroup.gameObject.SetActive(false);
        }
        
        public void SetStartingState(VoidJumpState voidJumpState)
        {
            // Covers six states; Interdicted and any other state leave the tunnel unchanged.
            switch (voidJumpState)
            {
                case VoidJumpState.StableTunnel:
                    OnJumpTravellingStableEntered();
                    break;
                case VoidJumpState.TravellingKeepingDirectionToDestination:
                    OnJumpTravellingEntered();
                    break;
                case VoidJumpState.SpinningUp:
                    OnJumpSpinningUpEntered();
                    break;
                case VoidJumpState.ApproachingDestination:
                    OnJumpApproachingDestinationEntered();
                    break;
                case VoidJumpState.SpinningDown:
                    OnSpinningDownEntered();
                    break;
                case VoidJumpState.UnstableTunnel:
                    OnTravellingUnstableEntered();
                    break;
            }
        }

        public void Update()
        {
            if (!_isAnimationActive) return;

            // MAX_SPEED 12 is the top of speedVal during a ramp and the divisor that maps speedVal
            // to the time multiplier.
            const float MAX_SPEED = (4.0f * 3.0f);

            float timeVal = Time.time;
            // Outside a ramp, speedVal follows Oscillate, which stays between 0.27 and 0.93.
            float speedVal = Oscillate(timeVal, 0.5f);

            // For example, rotationSpeed 0.5 at 60 fps adds about 0.0083 a frame; Clamp01 caps the
            // value at 1 and also brings larger starting values such as 2 down to 1.
            _speedMultiplier = Mathf.Clamp01(Time.deltaTime * rotationSpeed + _speedMultiplier);

            // Spin-up takes priority: its elapsed fraction, 0 at entry and 1 when done, is passed
            // to RemapPos with bounds (0, 1) and (1, MAX_SPEED); with a 2 s start and 0.5 s left,
            // the fraction is 0.75.
            if (_speedUpDuration > 0.0f)
            {
                speedVal = ((_speedUpStartingDuration - _speedUpDuration) / _speedUpStartingDuration).RemapPos(0, 1, 1, MAX_SPEED);
                // The remaining time is reduced by the frame delta, then passed to Clamp with 0
                // and the starting time as bounds.
                _speedUpDuration = (_speedUpDuration - Time.deltaTime).Clamp(0f, _speedUpStartingDuration);
            }
            else if (_speedDownDuration > 0.0f)
            {
                // Speed-down uses the remaining fraction instead, 1 at entry and 0 at the end, so
                // the mapping runs in reverse.
                speedVal = (_speedDownDuration / _speedDownStartingDuration).RemapPos(0, 1, 1, MAX_SPEED);
                _speedDownDuration = (_speedDownDuration - Time.deltaTime).Clamp(0f, _speedDownStartingDuration);
            }

            // The twist frequency oscillates at a rate of 0.1 + speedVal, so it wobbles faster
            // while ramping.
            _tunnelMaterial.SetFloat(TwistFrequency, Oscillate(timeVal, 0.1f + speedVal));

            // For example, speedVal 6 gives t = 0.5, halfway between min and max; Lerp clamps t to
            // [0, 1].
            _timeMultiplier = Mathf.Lerp(minTimeMultiplier, maxTimeMultiplier, speedVal / (MAX_SPEED));
            // Each frame adds delta × oscillateMultiplier × speedVal × _speedMultiplier ×
            // _timeMultiplier; with _speedMultiplier at 0, the time stands still.
            _tunnelMaterial.SetFloat(Time_ID, _animTime += (Time.deltaTime * oscillateMultiplier * speedVal * _speedMultiplier * _timeMultiplier));


        }

        public float Oscillate(float time, float speed)
        {
            // Returns 0.6 + 0.33 × cos(...), so the result always lies in [0.27, 0.93]; the inner
            // sine shifts the phase over time.
            return 0.6f + Mathf.Cos(time * speed + Mathf.Sin(time * speed * 0.5f + 23.94f)) * 0.33f;

        }
    }
}
