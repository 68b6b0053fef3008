/*
 * Turns a fire plume on and off from the altitude read off the parent atmosphere point, with
 * hysteresis: it activates at or above an upper threshold and deactivates at or below a lower one,
 * checking only once per update interval. Thresholds and interval get a small random jitter per
 * instance in Start. A booster event from the player ship can also light the plume early, by
 * chance, when the altitude is at least 100 above the lower threshold. Start disables the
 * component, so the altitude checks run only after it is enabled again.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using Gameplay.Atmosphere;
using UnityEngine;
using UnityEngine.Events;
using Client;

namespace VFX
{
    public class FirePlumeEffect : MonoBehaviour
    {
        public UnityEvent OnActivateFirePlume;
        public UnityEvent OnDeactivateFirePlume;

        [SerializeField] public float updateInterval = 0.1f;
        [SerializeField] public float updateIntervalJitter = 0.01f;
        [SerializeField] public float upperThreshold = 800.0f;
        [SerializeField] public float upperThresholdJitter = 0.01f;
        [SerializeField] public float lowerThreshold = 600.0f;
        [SerializeField] public float lowerThresholdJitter = 0.01f;
        [SerializeField] public bool triggerLowerThresholdOnEnable = false;
        [SerializeField] public bool triggerLowerThresholdOnDisable = false;
        [Range(0.0f, 1.0f)] [SerializeField] public float boostChance = 0.2f;

        public AtmospherePoint _atmospherePoint;
        public float _upperThreshold;
        public float _lowThreshold;
        public float _updateInterval;
        public float _timer;
        public System.Random _random = new System.Random();

        public bool _isPlumeActive;

        public ThrusterBoosterController _thrusterBoosterController;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            _atmospherePoint = GetComponentInParent<AtmospherePoint>();
            // Jitter is drawn once per instance, so plumes with the same settings cross their
            // thresholds at slightly different altitudes.
            _upperThreshold = upperThreshold + UnityEngine.Random.Range(-upperThresholdJitter, upperThresholdJitter);
            _lowThreshold = lowerThreshold + UnityEngine.Random.Range(-lowerThresholdJitter, lowerThresholdJitter);
            _updateInterval = updateInterval + UnityEngine.Random.Range(-updateIntervalJitter, updateIntervalJitter);

            // Needs a parent Game whose playerShip has a ThrusterBoosterController among its
            // children; a missing link throws a null reference here.
            _thrusterBoosterController = GetComponentInParent<Game>().playerShip.GetComponentInChildren<ThrusterBoosterController>();
            _thrusterBoosterController.OnBoosterFired += OnBoosterTriggered;

            // Disabling here runs OnDisable, so with triggerLowerThresholdOnDisable the deactivate
            // event fires once at startup; Update stays off until the component is enabled again,
            // which reruns OnEnable.
            this.enabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // A random first delay of 0.1 to 5 s spreads the first altitude check across
            // instances.
            _timer = UnityEngine.Random.Range(0.1f, 5.0f);
            _isPlumeActive = false;
            if (triggerLowerThresholdOnEnable == true)
                OnDeactivateFirePlume.Invoke();

            if (_atmospherePoint == null)
                _atmospherePoint = GetComponentInParent<AtmospherePoint>();
            // Without an atmosphere point the component switches itself back off, since Update
            // reads that point's altitude.
            this.enabled = _atmospherePoint != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            if(triggerLowerThresholdOnDisable == true)
                OnDeactivateFirePlume.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // The timer counts down until it goes below zero, then one check runs and the timer
            // restarts at the jittered interval.
            if (_timer >= 0.0f)
            {
                _timer -= Time.deltaTime;
                return;
            }

            _timer = _updateInterval;

            var altitude = _atmospherePoint._altitude;

            // Between the two thresholds the current state holds; with 800 and 600, an altitude of
            // 700 neither lights nor clears the plume.
            if (_isPlumeActive == false && altitude >= _upperThreshold)
            {
                OnActivateFirePlume.Invoke();
                _isPlumeActive = true;
            }
            else if (_isPlumeActive == true && altitude <= _lowThreshold)
            {
                OnDeactivateFirePlume.Invoke();
                _isPlumeActive = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnBoosterTriggered()
        {
            if (_isPlumeActive == true)
                return;

            var altitude = _atmospherePoint._altitude;

            // A boost needs a 100 margin above the lower threshold, for example an altitude of at
            // least 700 when that threshold is 600.
            if(altitude < _lowThreshold + 100.0f)
                return;

            // NextDouble returns a value in [0, 1), so a boostChance of 0.2 lets about one booster
            // event in five light the plume.
            if(_random.NextDouble() > boostChance)
                return;

            OnActivateFirePlume.Invoke();
            _isPlumeActive = true;
        }

    }
}
