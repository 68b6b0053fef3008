/*
 * Turns the weapon module's spin-up and overload-warning events into visual feedback and re-raises
 * them as this component's own UnityEvents for other listeners. Start subscribes to SpinUpStarted,
 * OverloadWarningStarted, OverloadWarningStopped and SpinUpStopped. The warning toggles a particle
 * object and shakes the camera, and the end of spin-up activates an end particle. OnDestroy
 * removes the same listeners after the base barrel cleanup.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class ProjectileBarrelSpinUpOverloadEffects : ProjectileBarrelEffects
    {
        [Header("Overload refs")]
        [SerializeField] public ParticleSystem warningParticle;
        [SerializeField] public ParticleSystem endParticle;
        [SerializeField] public CameraShakeEffectTrigger cameraShakeTrigger;
        [SerializeField] public SYSALIN.Client.Ship.Views.Diode diode;

        /// <summary>
        /// These are raised from the module event handlers below, after any particle and camera
        /// changes those handlers make, so listeners see the visuals already updated.
        /// </summary>
        public UnityEngine.Events.UnityEvent OnOverloadStarted = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent OnOverloadWarned = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent OnOverloadWarnedEnded = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent OnOverloadEnded = new UnityEngine.Events.UnityEvent();


        public HeatsinkMagazine _heatSink;

        private UnityEngine.Events.UnityAction _warningStartedListener;
        private UnityEngine.Events.UnityAction _warningStoppedListener;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            _barrel.AssignedModule.SpinUpStarted.AddListener(OnOverloadStart);
            // The lambdas are kept in fields so OnDestroy can remove the same delegate instances.
            _warningStartedListener = () => OnOverloadWarning(true);
            _warningStoppedListener = () => OnOverloadWarning(false);
            _barrel.AssignedModule.OverloadWarningStarted.AddListener(_warningStartedListener);
            _barrel.AssignedModule.OverloadWarningStopped.AddListener(_warningStoppedListener);
            _barrel.AssignedModule.SpinUpStopped.AddListener(OnOverloadEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            base.OnDestroy();
            _barrel.AssignedModule.SpinUpStarted.RemoveListener(OnOverloadStart);
            // Removes the same delegate instances that were added in Start.
            if (_warningStartedListener != null)
            {
                _barrel.AssignedModule.OverloadWarningStarted.RemoveListener(_warningStartedListener);
                _barrel.AssignedModule.OverloadWarningStopped.RemoveListener(_warningStoppedListener);
            }
            _barrel.AssignedModule.SpinUpStopped.RemoveListener(OnOverloadEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOverloadStart()
        {
            OnOverloadStarted.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOverloadWarning(bool showWarning)
        {
            if (showWarning)
            {
                warningParticle.gameObject.SetActive(true);
                // Positional may be null, in which case no shake plays. The shake fires both when
                // the warning appears and when it clears.
                cameraShakeTrigger.Positional?.Play();
                OnOverloadWarned.Invoke();
            }
            else
            {
                // The warning particle is shown and hidden by activating its GameObject rather
                // than by Play and Stop.
                warningParticle.gameObject.SetActive(false);
                cameraShakeTrigger.Positional?.Play();
                OnOverloadWarnedEnded.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOverloadEnd()
        {
            // The end particle object is only activated here and stays active after this call.
            endParticle.gameObject.SetActive(true);
            OnOverloadEnded.Invoke();
        }
    }
}
