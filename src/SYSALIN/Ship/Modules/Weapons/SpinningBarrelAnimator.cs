/*
 * Drives a point-defense turret's barrel spin, firing effects and loop audio from its
 * KineticPointDefenseModule. Each frame it sets spin speed from the module's warm-up flag, rotates
 * the barrel and pushes two FMOD parameters whose IDs were cached in Start. Burst events from the
 * module play particles and fire audio for the burst's duration when the local character is near.
 */
using System.Runtime.CompilerServices;
using FMOD.Studio;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    public class SpinningBarrelAnimator : MonoBehaviour
    {
        public const float TOLERANCE = 0.01f;

        [SerializeField] public KineticPointDefenseModule kpd;
        [SerializeField] public Transform barrel;
        [SerializeField] public float barrelMaxSpinSpeedDegrees;
        [SerializeField] public ParticleSystem burstFireParticleParent;
        [SerializeField] public ParticleSystem burstFireTracerParticles;
        [SerializeField] public FMODUnity.StudioEventEmitter fireAudioEmitter;
        [SerializeField] public FMODUnity.StudioEventEmitter loopAudioEmitter;
        [SerializeField] public string audioSpinParameter;
        public PARAMETER_ID _triggerPositionParameterId;
        public PARAMETER_ID _spinUpParameterId;
        public float _currentSpinSpeed;
        public float _warmUpProgress;
        public bool _warmingUp;
        public float _barrelSpinUpTime;

        public void Reset()
        {
            kpd = GetComponent<KineticPointDefenseModule>();
        }

        public void Start()
        {
            // Without a module the component never subscribes to its events or caches the FMOD
            // IDs.
            if (kpd == null) return;
            _currentSpinSpeed = 0f;
            _warmUpProgress = 0f;
            _warmingUp = false;

            kpd.OnBurstFire += OnBurstFire;
            kpd.OnSpinUp += OnSpinUp;
            kpd.OnSpinDown += OnSpinDown;

            _barrelSpinUpTime = kpd.barrelSpinUpTime;

            // Parameter IDs are looked up by name once, so SetAudioParameters can set them by ID
            // every frame.
            loopAudioEmitter.EventDescription.getParameterDescriptionByName("Trigger_Position", out var triggerPositionDescription);
            _triggerPositionParameterId = triggerPositionDescription.id;
            loopAudioEmitter.EventDescription.getParameterDescriptionByName("Spin_Up_Position", out var spinUpDescription);
            _spinUpParameterId = spinUpDescription.id;
        }

        public void OnSpinUp()
        {
            _warmingUp = true;
        }

        public void OnSpinDown()
        {
            _warmingUp = false;
        }

        public void Update()
        {
            // Order matters within the frame: speed is updated before the barrel rotates, and
            // audio reads the fresh warm-up value.
            UpdateWarmUp();
            UpdateBarrelRoll();
            SetAudioParameters();
        }

        public void UpdateWarmUp()
        {
            if (barrel == null || kpd == null) return;

            // Warm-up is all or nothing: speed is either 0 or barrelMaxSpinSpeedDegrees, and the
            // tolerance check below only ever sees 0 or 1.
            _warmUpProgress = kpd.isWarmingUp ? 1 : 0;

            _currentSpinSpeed = _warmUpProgress * barrelMaxSpinSpeedDegrees;

            if (_warmUpProgress < TOLERANCE)
            {
                _warmUpProgress = 0f;
                _currentSpinSpeed = 0f;
            }
        }

        public void SetAudioParameters()
        {
            // Trigger_Position follows the module's spin-up progress, while Spin_Up_Position gets
            // the 0-or-1 warm-up value.
            loopAudioEmitter.SetParameter(_triggerPositionParameterId, kpd._currentSpinUpProgress);
            loopAudioEmitter.SetParameter(_spinUpParameterId, _warmUpProgress);
        }

        public void OnBurstFire(float duration)
        {
            // The barrel position in the character's local space; its length is the distance
            // tested against the 100-unit effect range.
            var playerWhoShot = GameTransform.instance.ultimateCharacterObject.transform.InverseTransformPoint(barrel.position);
            var playerWhoShotDist = playerWhoShot.magnitude;
            // Effects start only when the parent system is stopped, so a burst arriving during a
            // running one neither restarts nor reschedules them.
            if (burstFireParticleParent != null && burstFireParticleParent.isStopped && playerWhoShotDist < 100)
            {
                PlayFiringFX();
                // StopFiringFX is handed to Invoke with the burst duration so the effects end with
                // the burst.
                this.Invoke(StopFiringFX, duration);
            }
        }

        public void UpdateBarrelRoll()
        {
            if (barrel != null)
            {
                // The speed is in degrees per second and is scaled by the frame time, so 360 turns
                // the barrel once a second at any frame rate.
                barrel.Rotate(barrel.right, _currentSpinSpeed * Time.deltaTime);
            }
        }

        public void PlayFiringFX()
        {
            if (burstFireParticleParent == null) return;

            burstFireParticleParent.Play();
            burstFireTracerParticles.Play();
            // Mag_Status is set to 1 before the fire sound plays and back to 0 after it stops.
            fireAudioEmitter.SetParameter("Mag_Status", 1);
            fireAudioEmitter.Play();
        }

        public void StopFiringFX()
        {
            if (burstFireParticleParent == null) return;
            burstFireParticleParent.Stop();
            burstFireTracerParticles.Stop();
            fireAudioEmitter.Stop();
            fireAudioEmitter.SetParameter("Mag_Status", 0);
        }

        public void UpdateWindAudio()
        {
            var wind = AudioHandler.WindManager.instance;

            if (kpd.target != null)
            {
                // Wind dampening is 0 while the module has a target and 1 otherwise.
                wind.UpdateFMODParams("Mag_Dampening", 0);
            }
            else
            {
                wind.UpdateFMODParams("Mag_Dampening", 1);
            }
        }
    }
}
