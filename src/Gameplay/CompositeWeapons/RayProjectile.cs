using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using SYSALIN;
using UnityEngine.Profiling;
using Gameplay.Utilities;
using SYSALIN.Space;

namespace Gameplay.CompositeWeapons {
    public partial class RayProjectile : WeaponProjectile {
        /// <summary>
        /// Triggers when the ray is fired. Used to trigger effects from sounds to particles.
        /// </summary>
        public UnityAction<float, bool> OnRayShoot;

        /// <summary>
        /// Triggers when the ray spawns or despawns. Used to trigger continuous sounds.
        /// </summary>
        public UnityAction<bool> OnRayActiveUpdate;
        /// <summary>
        /// Damage falls off with distance, starting at full strength (1 at 0) and reaching 0 at the
        /// far end of the curve's 0 to 1 range.
        /// </summary>
        [SerializeField] public AnimationCurve distanceDamageMultiplier = new AnimationCurve(new Keyframe(0, 1, -0.1f, -2.5f), new Keyframe(1, 0));
        /// <summary>
        /// Damage ramps up over the ray's lifetime, from 0 at the start of the curve to 1 at its
        /// end.
        /// </summary>
        [SerializeField] public AnimationCurve timeDamageMultiplier = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        [SerializeField] public float timeDamageSpeed = 1f;
        public override bool PersistentProjectile => true; //hardcoded to true because raytype can never be a regular ol' projectile
        public float _rayStartTimeStamp;
        public float _lastTickTimeStamp;

        public float _localDistanceDamageModifier, _localTimeDamageModifier;

        /// <summary>
        /// Damage multiplier curve over the ray's lifetime.
        /// </summary>
        public AnimationCurve TimeDamageMultiplier {
            get => timeDamageMultiplier;
        }

        /// <summary>
        /// Time multiplier for the Time Curve
        /// </summary>
        public float TimeDamageSpeed {
            get => timeDamageSpeed;
        }

        public float LocalDistanceDamageModifier {
            get => _localDistanceDamageModifier;
        }

        public float LocalTimeDamageModifier {
            get => _localTimeDamageModifier;
        }

        /// <summary>
        /// Sets the local start time stamp
        /// </summary>
        public void Start() {
            _rayStartTimeStamp = Time.time; // start timing ray damage & impact effect timing
        }

        /// <summary>
        /// The tick timestamp is moved back by timeOffset, so a predicted tick fired 0.05s late
        /// records Time.time - 0.05.
        /// </summary>
        public override void ShootTick(float timeOffset) {
            ShootRay();
            _lastTickTimeStamp = Time.time - timeOffset;
        }

        /// <summary>
        /// Main ray tick, call the local cast and damage target function for all the targets hit by the ray.
        /// </summary>
        public void ShootRay() {
            CastAndDamageTarget();
        }

        /// <summary>
        /// The base impact runs first, so effects listening to OnRayShoot fire only after the hit
        /// itself has been applied.
        /// </summary>
        public override void OnImpact(IDamageReceiver target, float damage, OrbitObject attacker, Damage.DamageType damageType, Vector3 point, Quaternion rotation, bool isMine) {
            base.OnImpact(target, damage, attacker, damageType, point, rotation, isMine);
            OnRayShoot?.Invoke(damage, isMine);
        }

        /// <summary>
        /// SourceShootStart and SourceShootEnd only toggle listeners such as continuous sounds;
        /// they never start or stop the ray ticking itself.
        /// </summary>
        public override void SourceShootStart() {
            OnRayActiveUpdate?.Invoke(true);
        }

        public override void SourceShootEnd() {
            OnRayActiveUpdate?.Invoke(false);
        }
    }
}
