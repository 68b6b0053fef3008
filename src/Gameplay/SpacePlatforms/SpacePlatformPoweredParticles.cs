/*
 * Ties a particle system to power in one of two modes. With continuouslyEmit set, PowerOn plays
 * the system with a burst and PowerOff stops and clears it. Otherwise, Update counts down while
 * powered and fires a burst and onEmission each time the timer runs out, picking the next wait
 * from timeBetweenEmissions.
 */
using Code.Utilities.Attributes;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Gameplay.SpacePlatforms
{
    public class SpacePlatformPoweredParticles : SpacePlatformPoweredObject
    {
        public bool _isInitialized = false;

        [SerializeField] public ParticleSystem particles;
        /// <summary>
        /// Keeps inspector values saved under the former field name.
        /// </summary>
        [FormerlySerializedAs("manuallyEmit")] [SerializeField][BoolToggleButtons("Continuously", "Only when Powered")] public bool continuouslyEmit = true;
        [SerializeField] public Vector2 timeBetweenEmissions;
        
        [SerializeField] public UnityEvent onEmission;

        public float emissionTimer;

        #region Initialization

        public void Initialize()
        {
            _isInitialized = true;
            ScheduleEmission(timeBetweenEmissions.x, timeBetweenEmissions.y);
        }
        #endregion

        public void Update()
        {
            if (powered == true)
            {
                emissionTimer -= Time.deltaTime;
                if (emissionTimer <= 0)
                {
                    // Emit reschedules the timer in either mode, so in continuous mode the
                    // countdown keeps running but plays nothing.
                    Emit();
                }
            }
        }

        public void Awake()
        {
            if (!_isInitialized)
            {
                Initialize();
            }
        }

        #region Vanilla Overrides
        
        public override void PowerOn()
        {
            base.PowerOn();
            if (continuouslyEmit == true)
            {
                particles.Play();
                // The burst fires at time zero with a count equal to the truncated emissionRate,
                // repeated that many times 0.01 s apart. A rate of 10 gives 10 particles per cycle
                // over 10 cycles.
                particles.emission.SetBurst(0,new ParticleSystem.Burst(0, (short)particles.emissionRate, (short)particles.emissionRate, (int)particles.emissionRate, 0.01f));
            }
        }
        
        public override void PowerOff()
        {
            base.PowerOff();
            if (continuouslyEmit == true)
            {

                particles.Stop();
                particles.Clear();
                
            }
        }
        #endregion
        
        #region Emission
        public void Emit()
        {
            
            if (continuouslyEmit == false)
            {
                onEmission.Invoke();
                particles.Play();
                particles.emission.SetBurst(0,new ParticleSystem.Burst(0, (short)particles.emissionRate, (short)particles.emissionRate, (int)particles.emissionRate, 0.01f));
            }

            ScheduleEmission(timeBetweenEmissions.x, timeBetweenEmissions.y);
        }
        
        public void ScheduleEmission(float min, float max)
        {
            // x is the minimum wait and y the maximum.
            emissionTimer = Random.Range(min, max);
        }
        #endregion
    }
}
