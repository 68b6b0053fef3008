/*
 * Steers a proximity mine toward the first nearby valid target and detonates it. Start announces
 * the spawn and sets the damage and starting speed. Until a target exists, Update scans for one,
 * waiting a second after each failed scan; once a target is locked, Update ramps the speed along a
 * curve while FixedUpdate steers and moves the mine. The mine explodes when it comes within
 * distanceToTargetToExplode, or when the auto-destruct time armed at lock-on passes. Locks are
 * sent to other clients by RPC, and the model bus is told which object is targeted.
 */
using Gameplay.Damage;
using Gameplay.Utilities;
using UnityEngine;
using Gameplay.NPC.AI;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using FMODUnity;
using SYSALIN.Ship.Scanning;
using Photon.Pun;
using SYSALIN.Network;
using UnityEngine.Serialization;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class ProximityMineController : NpcController<SpaceCraft>, IProximityMine
    {
        #region Delegates
        public delegate void MineHasTargetHandler();
        #endregion Delegates

        #region Events
        public event MineHasTargetHandler OnMineHasTarget;
        #endregion Events

        #region Components
        [SerializeField]
        public float blastRadius;
        
        [SerializeField]
        public float distanceToTargetToExplode;

        [FormerlySerializedAs("speed"),SerializeField]
        public float startingSpeed;

        [SerializeField]
        public bool rampSpeed;
        
        [SerializeField]
        public float maxSpeed;

        [SerializeField]
        public float explosionDamage;

        [SerializeField]
        public float speedRampTime;

        [SerializeField]
        public AnimationCurve speedRampCurve;

        [SerializeField]
        public float explosionTimerAfterTargetFound;

        [SerializeField]
        public DamageType DamageType;
        
        public static readonly Vector2 behavioralCh;
        public System.Action<float> OnMineAutoDestructProgress;
        #endregion Components
        #region Fields

        public float _nextLookTime;
        /// <summary>
        /// A value of -1, set in Awake, means no timer. Any value at or above 0 is the time at
        /// which Update explodes the mine.
        /// </summary>
        public float _autoDestructTime;
        /// <summary>
        /// The ramp runs from startingSpeed at lock-on to maxSpeed at this time; SetTarget,
        /// ForceTarget and the lock RPC restart it.
        /// </summary>
        public float _speedRampEndTime;
        public float _currentSpeed;
        public OrbitObject _target;
        public bool _hasInvokedBusEvent;
        /// <summary>
        /// Controls only the progress feedback; a timer armed by LookForTarget explodes the mine
        /// without this being set.
        /// </summary>
        public bool _autoDestructTimerEngaged;

        public ModifiableFloat damage;
        #endregion Fields

        #region Properties
        public Vector3 Direction => transform.forward;
        public Vector3 Velocity => Space.OrbitLogic == null ? Vector3.zero : Space.OrbitLogic.Velocity;
        public Vector3 ExternalVelocity;

        /// <summary>
        /// The object the mine has locked onto, or null.
        /// </summary>
        public OrbitObject AttachedObject => _target;

        #endregion Properties

        #region Methods
        #region Base
        public override void Awake()
        {
            base.Awake();
            this._autoDestructTime = -1f;
        }

        public override void Start()
        {
            base.Start();
            
            var cc = SolarSystemManager.GetChannel<Gameplay.NPC.NpcSpawnRequest>();
            cc.Publish(Gameplay.NPC.NpcSpawnRequest.Event.MineSpawned);
        
            // explosionDamage wrapped as a multiply-mode value, read as damage.Value when the mine
            // explodes.
            this.damage = new ModifiableFloat(this.explosionDamage, ModifiableFloat.ModOp.Multiply);
            this._currentSpeed = this.startingSpeed;
            this._speedRampEndTime = Time.time + this.speedRampTime;
        }
        
        public override void OnEnable()
        {
            base.OnEnable();
            
            this.ThoughtInterval = 0.25f;
        }

        public void Update()
        {
            if (this._autoDestructTimerEngaged)
            {
                UpdateAutoDestructFeedback();
            }
            if (_autoDestructTime >= 0 && _autoDestructTime <= Time.time)
            {
                Explode();
                return;
            }
            if (this._target == null)
            {
                this.LookForTarget();
            }
            else if(this.rampSpeed)
            {
                // t is 1 at lock-on and 0 at the end of the ramp, so the speed moves from
                // startingSpeed to maxSpeed. Mathf.Lerp clamps its factor, so after the ramp the
                // speed follows the curve's value at negative t. With speedRampTime 2, one second
                // in gives t 0.5, which a linear curve turns into the speed halfway between the
                // two.
                var t = (this._speedRampEndTime - Time.time) / this.speedRampTime;
                t = this.speedRampCurve.Evaluate(t);
                this._currentSpeed = Mathf.Lerp(this.maxSpeed, this.startingSpeed, t);
            }
        }

        public void FixedUpdate()
        {
            if (this._target != null)
            {
                this.MoveTowardsTarget();
            }
        }
        #endregion Base

        public void LookForTarget()
        {
            if (Time.time < this._nextLookTime)
            {
                return;
            }
            
            bool hasTarget = false;
            Vector3 position = this.Space.OrbitLogic.ObjectPosition;
            
            var aggroHandler = new AggroHandler(AggroHandler.InfoType.General);
            // Takes the first target in GetValidTargets order that is within reach, not the
            // nearest one; targets owned by this mine's orbit logic are skipped.
            foreach (OrbitObject target in this.Space.OrbitLogic.System.GetValidTargets(aggroHandler))
            {
                if (this.Space.OrbitLogic.IsOwnedBy(target))
                {
                    continue;
                }

                Vector3 targetPosition = target.OrbitLogic.ObjectPosition;
                float d = (targetPosition - position).magnitude;
                // Reach is the mine's own speed times PhysicsUtils.minStepSizeHigh, so a faster
                // mine detects targets from farther away.
                if (d > this.Space.OrbitLogic.speed * PhysicsUtils.minStepSizeHigh)
                {
                    continue;
                }

                this.SetTarget(target);
                // The timer is armed without setting _autoDestructTimerEngaged, so no progress
                // callback runs, but Update still explodes the mine at this time.
                this._autoDestructTime = Time.time + this.explosionTimerAfterTargetFound;
                this.OnMineHasTarget?.Invoke();
                this.AnnounceTarget();
                this.photonView.RPC("NetworkNotifyTargetSet", RpcTarget.Others, target.PV.ViewID);
                hasTarget = true;
                break;
            }

            if (hasTarget)
            {
                return;
            }
            
            // The one-second wait applies only after a failed scan; after a success _target is set
            // and Update stops scanning.
            this._nextLookTime = Time.time + 1.0f;
        }

        public void MoveTowardsTarget()
        {
            if (this._target == null)
            {
                return;
            }
            // The velocity is set from the heading before this step's turn, so the turn takes
            // effect on the next step.
            var velocity = this.ExternalVelocity + this.transform.forward * this._currentSpeed;
            
            this.Space.OrbitLogic.SetVelocity(velocity);
            
            Vector3 orbitPosition = this.Space.OrbitLogic.ObjectPosition;
            Vector3 targetPosition = this._target.OrbitLogic.ObjectPosition;
            bool isLookingAtTarget = (targetPosition - orbitPosition).TryNormalize(out var toTarget);
            
            Vector3 nextDirection;
            // While the mine's Space has an Owner, the heading is kept. Otherwise the mine turns
            // toward the target by a slerp factor of minStepSizeHighSpeed * 1.8 per step, and
            // keeps its heading when the offset cannot be normalized.
            if (this.Space.Owner != null)
            {
                nextDirection = this.transform.forward;
            }
            else
            {
                nextDirection = isLookingAtTarget
                    ? Vector3.Slerp(this.transform.forward, toTarget, PhysicsUtils.minStepSizeHighSpeed * 1.8f)
                    : this.transform.forward;

                this.Space.OrbitLogic.System.DEBUG_LookForwardConstrained(this.Space.OrbitLogic);
                this.transform.forward = nextDirection;
            }
            
            float r = (targetPosition - orbitPosition).magnitude;
            if (r > this.distanceToTargetToExplode)
            {
                return;
            }
            
            // MineExploded is published at most once per mine.
            if (!this._hasInvokedBusEvent)
            {
                this._hasInvokedBusEvent = true;
                var cc = SolarSystemManager.GetChannel<Gameplay.NPC.NpcSpawnRequest>();
                cc.Publish(Gameplay.NPC.NpcSpawnRequest.Event.MineExploded);
            }
            
            this.Explode();
        }

        public void SetTarget(OrbitObject target)
        {
            this._target = target;
            // Locking on restarts the speed ramp and points the mine straight at the target when
            // the offset can be normalized.
            this._speedRampEndTime = Time.time + this.speedRampTime;

            Vector3 position = this.Space.OrbitLogic.ObjectPosition;
            Vector3 targetPosition = this._target.OrbitLogic.ObjectPosition;
            
            bool isLookingAtTarget = (targetPosition - position).TryNormalize(out var toTarget);
            if (isLookingAtTarget)
            {
                this.transform.forward = toTarget;
            }
        }
            
        public void StartAutoDestructSequence()
        {
            this._autoDestructTimerEngaged = true;
            this._autoDestructTime = Time.time + this.explosionTimerAfterTargetFound;
        }
        public void UpdateAutoDestructFeedback()
        {
            float timeRemaining = this._autoDestructTime - Time.time;
            // Progress runs from 0 to 1 over the timer; with explosionTimerAfterTargetFound 4 and
            // 1 s left, it is 0.75.
            float progress = 1.0f - Mathf.Clamp01(timeRemaining / this.explosionTimerAfterTargetFound);
            OnMineAutoDestructProgress?.Invoke(progress);
        }
        public void ForceTarget(OrbitObject newTarget)
        {
            // Unlike SetTarget, this does not turn the mine; it engages the feedback timer and
            // notifies the other clients itself.
            _target = newTarget;
            _speedRampEndTime = Time.time + this.speedRampTime;
            _autoDestructTimerEngaged = true;
            _autoDestructTime = Time.time + this.explosionTimerAfterTargetFound;
            photonView.RPC(nameof(NetworkNotifyTargetSet), RpcTarget.Others,
                newTarget.PV.ViewID);
            AnnounceTarget();

        }
        [PunRPC]
        public void NetworkNotifyTargetSet(int targetViewId)
        { 
            // The target is stored even when it is a planet or a star, but in that case no timer
            // is armed and nothing is announced.
            _target = PhotonView.Find(targetViewId)?.GetComponent<OrbitObject>();
            _speedRampEndTime = Time.time + this.speedRampTime;
            
            if (_target == null || _target.PlanetLogic != null || _target.StarLogic != null)
            {
                return;
            }
            
            _autoDestructTimerEngaged = true;
            _autoDestructTime = Time.time + this.explosionTimerAfterTargetFound;
            AnnounceTarget();
        }

        /// <summary>
        /// Tells the model bus which object the mine has locked onto; the incoming-mine status
        /// event warns when it is the local player's ship.
        /// </summary>
        public void AnnounceTarget()
        {
            FindObjectOfType<ModelEventBus>()?.OnProximityMineTargetPlayership?.Publish(this);
        }
        
        public void TryExploding()
        {
            // Within explode distance this only arms the auto-destruct timer; the explosion comes
            // from Update once that time passes.
            if (this._target == null)
            {
                return;
            }
            
            OrbitObject target = this._target;
            Vector3 position = this.Space.OrbitLogic.ObjectPosition;
            Vector3 targetPosition = target.OrbitLogic.ObjectPosition;
            float d = (targetPosition - position).magnitude;
            if (d > this.distanceToTargetToExplode)
            {
                return;
            }
            
            this.StartAutoDestructSequence();
        }


        public void Explode()
        {
            // The mine is removed from the root orbit, the blast is created at its orbit position,
            // and then its Space object is destroyed.
            this.Space.OrbitLogic.System.RootOrbit.RemoveOrbiter(this.Space);
            Explosion.Create(this.Space.OrbitLogic.ObjectPosition, this.blastRadius, default, this.damage.Value, this, false, this.DamageType);
            // The mine is spent with its blast.
            Destroy(this.Space.gameObject);

            ProxyService.LogisticsClientService().AddTutorialLogistic("MineExplosion");
        }
        #endregion Methods
    }
}
