/*
 * Drives FMOD audio for a projectile barrel from the barrel events wired up by
 * ProjectileBarrelEffects: single shots, the fire-engaged and fire loops, spin-up and charge-up
 * parameters, and heatsink cool-down. Per-shot sounds are rate-limited per physics step by a
 * counter that FixedUpdate resets. Spin-up progress is pushed into FMOD parameters on two
 * emitters. Charge-up and overheating hookups are attached through SetUpChargeUpEffects and
 * SetUpOverheatingEffects, and OnDestroy detaches them according to which feeders the assigned
 * module reports.
 */
using FMODUnity;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class ProjectileBarrelAudioEffects : ProjectileBarrelEffects
    {
        /// <summary>
        /// Upper bound for the RateOfFire parameter sent to fireLoop in SpinUpEffectAudio.
        /// </summary>
        public const string RATEOFFIRE_PARAMATER_NAME = "RateOfFire";
        public const float RATEOFFIRE_PARAMATER_MAX = 0.1f;

        public const string WEAPONBARRELS_PARAMATER_NAME = "NumberOfBarrels";
        public const string WEAPONCHARGE_PARAMETER_NAME = "WeaponCharge";
        public const string WEAPONROTATION_PARAMETER_NAME = "WeaponRotationSpeed";

        [Header("SHARED FEEDER settings")]
        [SerializeField] public StudioEventEmitter onFire;
        [SerializeField] public StudioEventEmitter onFireEngagedLoop;
        [SerializeField] public StudioEventEmitter fireLoop;
        [SerializeField] public int maxOnFireEventsPerTick;
        
        /// <summary>
        /// Counts OnFire calls since the last FixedUpdate, including calls that were throttled.
        /// </summary>
        public int onFireEventsThisTick;

        [Header("SPIN UP FEEDER settings")]
        [SerializeField] public StudioEventEmitter spinUpStudioEventEmitter;
        [SerializeField] public StudioEventEmitter fireLoopStudioEventEmitter;

        [Header("CHARGE UP FEEDER settings")]
        [SerializeField] public StudioEventEmitter chargeUpStudioEventEmitter;

        [Header("OVERHEATING FEEDER settings")]
        [SerializeField] public StudioEventEmitter overheatCoolingAudio;
        [SerializeField] public StudioEventEmitter overheatCooledDownAudio;


        public float _maxAudioFireRate;
        public HeatsinkMagazine _heatsinkMagazine;
        /// <summary>
        /// True between the first spin-up update and OnSpinUpEnd, so the spin-up emitter starts
        /// only once per spin-up.
        /// </summary>
        public bool spinupPlaying;
        public bool chargeupPlaying;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            // Ten times the module's base fire rate; a BaseFireRate of 5 gives 50.
            _maxAudioFireRate = _barrel.AssignedModule.BaseFireRate * 10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireDissengage()
        {
            onFireEngagedLoop.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireEngaged()
        {
            onFireEngagedLoop.Play();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFire()
        {
            // The post-increment compares the count from before this call. With
            // maxOnFireEventsPerTick 2, the first two calls in a physics step play and the third
            // returns; a limit of 0 silences every shot.
            if (onFireEventsThisTick++ >= maxOnFireEventsPerTick)
                return;
            onFire.Play();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FixedUpdate()
        {
            // Runs once per physics step and reopens the OnFire budget for the next step.
            onFireEventsThisTick = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            // The base removes the barrel listeners first; the feeder checks below decide which
            // extra hookups to undo.
            base.OnDestroy();


            if (_barrel.AssignedModule.HasChargeUpFeeder)
            {
                UnregisterChargeUpEffects();
            }

            if (_barrel.AssignedModule.HasSpinupFeeder)
            {
                _barrel.AssignedModule.RateOfFire.MultiplierAdded -= SpinUpEffectAudio;
            }
            if (_barrel.AssignedModule.HasOverheatingFeeder)
            {
                UnregisterOverheatingEffects();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUpChargeUpEffects()
        {
            _barrel.AssignedModule.ChargedTimer.OnValueUpdated.AddListener(ChargeUpEffectAudio);

            // Starts the charge parameter at 0 so the emitter begins from an uncharged state.
            chargeUpStudioEventEmitter.SetParameter(WEAPONCHARGE_PARAMETER_NAME, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterChargeUpEffects()
        {
            _barrel.AssignedModule.ChargedTimer.OnValueUpdated.RemoveListener(ChargeUpEffectAudio);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUpOverheatingEffects()
        {
            // The explicit cast throws if the mount point's consumable provider is not a
            // HeatsinkMagazine. The stored reference is what UnregisterOverheatingEffects uses
            // later.
            _heatsinkMagazine = (HeatsinkMagazine)_barrel.AssignedModule.AssignedMountPoint.ConsumableProvider;
            _heatsinkMagazine.OnBecameOverheated.AddListener(OnOverheatCooling);
            _heatsinkMagazine.OnBecameCooledDown.AddListener(OnCooledDown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterOverheatingEffects()
        {
            // Returns early when SetUpOverheatingEffects never assigned a magazine.
            if (_heatsinkMagazine == null)
                return;
            _heatsinkMagazine.OnBecameOverheated.RemoveListener(OnOverheatCooling);
            _heatsinkMagazine.OnBecameCooledDown.RemoveListener(OnCooledDown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnSpinUpChanged(float amountNormalized)
        {
            if (spinupPlaying == false)
            {
                spinUpStudioEventEmitter.Play();
                spinupPlaying = true;
            }
            SpinUpEffectAudio(amountNormalized);
            // The normalized spin-up amount also drives the NumberOfBarrels parameter on the
            // fire-loop emitter.
            fireLoopStudioEventEmitter.SetParameter(WEAPONBARRELS_PARAMATER_NAME, amountNormalized);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnSpinUpEnd()
        {
            spinupPlaying = false;
            // Zeroing the rate parameters before stopping leaves both loops at their rest value
            // for the next spin-up.
            SpinUpEffectAudio(0f);
            spinUpStudioEventEmitter.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOverheatCooling()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCooledDown()
        {
            overheatCooledDownAudio.Play();
        }

        // "Charge" parameters
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChargeUpEffectAudio(bool play, int state)
        {
            // The play flag is ignored and the integer state passes straight through as the
            // WeaponCharge parameter; the (bool, int) signature matches
            // ChargedTimer.OnValueUpdated.
            chargeUpStudioEventEmitter.SetParameter(WEAPONCHARGE_PARAMETER_NAME, state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireStarted()
        {
            fireLoop.Play();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireStopped()
        {
            fireLoop.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SpinUpEffectAudio(float state)
        {
            // The state is scaled by 10 and clamped to [0, 0.1]. A state of 0.005 gives 0.05,
            // anything from 0.01 up gives 0.1, and negative values give 0. The second emitter
            // receives the raw state.
            fireLoop.SetParameter(RATEOFFIRE_PARAMATER_NAME, Mathf.Clamp(state*10f, 0f, RATEOFFIRE_PARAMATER_MAX));

            fireLoopStudioEventEmitter.SetParameter(RATEOFFIRE_PARAMATER_NAME, state);
        }
    }
}
