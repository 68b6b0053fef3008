/*
 * An NPC-fired projectile that moves forward on each physics tick and, after a seek delay counted
 * in game ticks, turns toward an OrbitObject target. Initialize converts the delays from seconds
 * into absolute tick numbers from GameDef.Ticks. FixedUpdate moves the projectile (waiting for the
 * shoot tick when it starts stationary), rotates it through CalculateAngularRotation while
 * seeking, tests for collision and, if configured, destroys it when the target is missing. It also
 * calls QueueUpdate periodically, which hands the projectile to SyncedProjectilesSynchronizer for
 * the other clients. SetTarget also queues an update.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Repair;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Utils;
using Photon.Pun;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SYSALIN.Space.Projectiles
{
    public class GuidedProjectile : SyncedProjectile
    {
        /// <summary>
        /// Set only through SetTarget. While it is null there is no steering and no periodic sync.
        /// </summary>
        public OrbitObject _target;

        /// <summary>
        /// Absolute tick number at which seeking begins. The seek shutdown pushes it 10000 ticks
        /// further on.
        /// </summary>
        public float _startSeekTime;

        public UnityEngine.Events.UnityEvent<float, float> OnChargeStart;

        public float ShootDelaySeconds;
        /// <summary>
        /// Serves both as the angle in degrees below which the projectile snaps toward the target
        /// and as a divisor in CalculateAngularRotation, so it must be non-zero.
        /// </summary>
        [UnityEngine.Serialization.FormerlySerializedAs("AngularAcceleration")]
        public float MovementArcLength;
        public float SeekDelaySeconds;
        public bool UseSeekShutdown;
        public bool SelfDestroyWhenMissingTarget;
        public float SeekShutdownDelaySeconds;
        /// <summary>
        /// The first sync rounds this up to whole ticks. Later syncs add it unrounded to
        /// _nextSyncTime.
        /// </summary>
        public float AutoSyncIntervalSeconds;
        
        public float _seekShutdownTime;

        /// <summary>
        /// Current target for angular movement
        /// </summary>
        public float _currentAngularVelocity;
        
        public OrbitObject Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _target;
        }
        

        public float _shootStartTime;

        /// <summary>
        /// The projectile this one steers for, as the synchronizer last set it.
        /// </summary>
        [System.NonSerialized] public SyncedProjectile navTarget;

        /// <summary>
        /// How far off its target the projectile may aim.
        /// </summary>
        [SerializeField] public float TargetImprecision;

        /// <summary>
        /// True once the projectile seeks: from then on it steers for a target.
        /// </summary>
        public bool NeedsTarget()
        {
            // Becomes true at _startSeekTime. After the seek shutdown moves that tick forward, it
            // is false again, which stops self-destruction and periodic syncs.
            return GameDef.Ticks.Value >= _startSeekTime;
        }

        /// <summary>
        /// Sends the projectile's course to the other clients; the aim and speed values travel
        /// with the projectile's own state.
        /// </summary>
        public void SendProjectileData(string targetImprecision, object droneImprecisionSource, string speed, object speedImprecisionSource, string targetViewId)
        {
            if (SyncedProjectilesSynchronizer.Instance != null)
            {
                SyncedProjectilesSynchronizer.Instance.SendGuidedProjectileData(this);
            }
            // Set even when no synchronizer exists. From then on, FixedUpdate sends collision
            // effects only when ServerId equals the owner's actor number.
            _sentDataToHost = true;
        }

        /// <summary>
        /// Its sign chooses the turn direction in CalculateAngularRotation: positive turns
        /// negative, zero or below turns positive.
        /// </summary>
        public float angularMultiplier;

        /// <summary>
        /// The next scheduled time to sync.
        /// </summary>
        public float _nextSyncTime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcShooter shooter)
        {
            base.Initialize(shooter);

            // Seconds become a tick offset from now, truncated. With fixedDeltaTime 0.02, a
            // SeekDelaySeconds of 1 starts seeking 50 ticks later.
            _startSeekTime = GameDef.Ticks.Value + Mathf.FloorToInt(SeekDelaySeconds / fixedDeltaTime);
            _shootStartTime = GameDef.Ticks.Value + Mathf.FloorToInt(ShootDelaySeconds / fixedDeltaTime);
            _seekShutdownTime = GameDef.Ticks.Value + Mathf.FloorToInt(SeekShutdownDelaySeconds / fixedDeltaTime);
            // This equals the first shutdown tick plus 800. For example, now 1000, shoot at 1050
            // and shutdown at 1100 give 1050 + 800 + 50 = 1900.
            _seekShutdownTime = _shootStartTime + 800 + (_seekShutdownTime - _shootStartTime);

            // A null shooter passes a null target.
            SetTarget(shooter?.TargetSpaceObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnShooterDestroyed(OrbitObject shooterOrbitObject)
        {
            if (GetComponent<DestroyableComponent>())
            {
                // Applies 1 raw damage to the projectile's own destroyable component, credited to
                // the destroyed shooter.
                GetComponent<DestroyableComponent>().ApplyRawDamage(1, shooterOrbitObject);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
            TimestampReceivedDictionary.Add(this, PhotonNetwork.ServerTimestamp);
            
            // Ticks needed to travel four collider radii. Radius 50, Speed 100 and fixedDeltaTime
            // 0.02 give 200 / 2 = 100 ticks.
            LifeDurationTicks = (int)(GetComponentInChildren<SphereCollider>().radius * 4 / (Speed * fixedDeltaTime));

            if (_target != null)
            {
                // The first sync comes one interval later, rounded up to whole ticks. An interval
                // of 0.05 with a tick of 0.02 gives 3 ticks, which is 0.06 s.
                _nextSyncTime = GameDef.Ticks.Value * fixedDeltaTime +
                                Mathf.CeilToInt(AutoSyncIntervalSeconds / Time.fixedDeltaTime) * fixedDeltaTime;
                QueueUpdate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float CalculateAngularRotation(float distance)
        {
            // Vector3.Angle is unsigned (0 to 180), so the turn direction comes only from
            // angularMultiplier. The returned value is the X rotation applied this tick.
            float angle = Vector3.Angle(transform.forward, Target.Position - transform.position);

            UnityEngine.Debug.Log("Angle: " + angle);

            // The turn rate grows with distance. With arc 10, distance 1000 and tick 0.02, the
            // rate is (10 + 10) × 0.02 = 0.4.
            float degreesPerSecond = (MovementArcLength + 5 * (distance / 500))*fixedDeltaTime;

            // When almost aligned, a small fixed nudge is used and then scaled by the final
            // division.
            if (angle < 0.1f)
            {
                _currentAngularVelocity = angularMultiplier > 0 ? -0.1f : 0.1f;
            }
            else if (UnityEngine.Random.Range(0, Mathf.CeilToInt(5f/fixedDeltaTime)) == 0)
            {
                // The integer Random.Range excludes its maximum, so with a tick of 0.02 this
                // branch is chosen with a chance of 1 in 250 per tick. It returns a fixed ratio,
                // (arc + 2.5) / arc, rather than the scaled velocity.
                _currentAngularVelocity = Random.Range(-8.75f, 8.75f);
                return (MovementArcLength + 12.5f * 0.2f) / MovementArcLength;
            }
            else if ((angle <= MovementArcLength))
            {
                // Inside the arc, the velocity is set to cancel the whole angle in one tick. An
                // angle of 5 with a tick of 0.02 gives -250, which the final division scales to
                // -1250 for arc 10.
                _currentAngularVelocity = -angle / fixedDeltaTime;
            }
            else
            {
                // Outside the arc, the rate is capped. In the example above, a positive multiplier
                // gives -0.4, and the method returns -0.4 / (10 × 0.02) = -2.
                _currentAngularVelocity = angularMultiplier > 0 ? -degreesPerSecond : degreesPerSecond;
            }
            return _currentAngularVelocity / (MovementArcLength * fixedDeltaTime);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AdjustAngularMultiplier(float newSpeed)
        {
            // Only stores the value. Its sign is read on the next call to
            // CalculateAngularRotation.
            angularMultiplier = newSpeed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FixedUpdate()
        {
            if (Shooter == null)
                return;

            if (_destroyed)
                return;

            if (_stationaryStart)
            {
                // A stationary projectile holds still until the shoot tick is reached.
                if(GameDef.Ticks.Value >= _shootStartTime)
                {
                    // Vector3.Lerp clamps t to between 0 and 1. With 100 life ticks and 20
                    // elapsed, the step is 1/80 of one tick's travel; at 100 elapsed, the division
                    // by zero gives infinity and a full step; after that, t is negative and there
                    // is no movement.
                    transform.localPosition = Vector3.Lerp(_origin,
                    _origin + (transform.forward * Speed * fixedDeltaTime), 1f / (LifeDurationTicks
                        - (GameDef.Ticks.Value - _shootStartTime)));
                    // The moved position becomes the start point of the next tick's step.
                    _origin = transform.localPosition;   
                }
            }
            else
            {
                // Without a stationary start, elapsed time is counted from the shooter's
                // phased-update tick instead of the shoot tick.
                transform.localPosition = Vector3.Lerp(_origin,
                    _origin + (transform.forward * Speed * fixedDeltaTime), 1f / (LifeDurationTicks
                        - (GameDef.Ticks.Value - Shooter.NpcShooterCoroutinePhasedUpdate.CurrentExecutionTick)));
                _origin = transform.localPosition;   
            }

            // Tracking frames
            if (GameDef.Ticks.Value >= _startSeekTime && _target != null)
            {
                // Rotates about the local X axis by the value CalculateAngularRotation returns.
                transform.Rotate(CalculateAngularRotation(Vector3.Distance(transform.position, _target.Position)),
                    0, 0);

                // Shutdown moves both ticks 10000 ahead. This stops steering and makes NeedsTarget
                // false for that long.
                if (GameDef.Ticks.Value >= _seekShutdownTime && UseSeekShutdown)
                {
                    _startSeekTime = GameDef.Ticks.Value + 10000;
                    _seekShutdownTime = GameDef.Ticks.Value + 10000;
                }
            }

            // Collision effects are sent only if no course data has been sent yet, or if ServerId
            // matches the PhotonView owner's actor number.
            if (CheckForCollision(_lastPosition, transform.forward)
                && (!_sentDataToHost || ServerId == PhotonView.OwnerActorNr))
            {
                SendCollisionEffects();
            }

            if (SelfDestroyWhenMissingTarget && NeedsTarget() && GetTarget() == null)
            {
                if (_destroyed)
                    return;
                
                DestroyProjectile();
            }

            // Stored after the collision test so that the next tick's test starts from this
            // position.
            _lastPosition = transform.localPosition;

            if (NeedsTarget() && GetTarget() != null)
            {
                // Syncs only while seeking with a target. Each sync moves the next one a full
                // interval later.
                if ((GameDef.Ticks.Value * fixedDeltaTime) >= _nextSyncTime)
                {
                    _nextSyncTime += AutoSyncIntervalSeconds;
                    QueueUpdate();
                }
            }
        }

        /// <summary>
        /// Set a new guided target, and queue an update packet.
        /// </summary>
        /// <param name="newTarget"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTarget(OrbitObject newTarget)
        {
            // Null is accepted. An update is queued either way, so other clients learn that the
            // target was cleared.
            _target = newTarget;
            QueueUpdate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QueueUpdate()
        {
            // The target must carry a PhotonView. Without a target, the view ID stays null.
            int? dataView = _target == null ? null : _target.GetComponent<PhotonView>().ViewID;

            SendProjectileData(TargetImprecision.ToString(), Shooter.DroneImprecisionSource, Speed.ToString(),
                Shooter.SpeedImprecisionSource, dataView.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrbitObject GetTarget()
        {
            return _target;
        }
    }
}
