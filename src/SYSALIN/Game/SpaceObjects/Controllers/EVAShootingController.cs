/*
 * Drives an NPC that fires short bursts at a player on EVA, built on the shooting-enemy base. A
 * drone-targeting event from the model bus engages a player and starts a burst at once. On the
 * master client, FixedUpdate fires one more burst after the shot cooldown has passed, then
 * disengages so that a later event can engage again. Each burst waits, checks that the player is
 * inside the firing cone, spawns its projectiles through the base SpawnProjectile, then raises the
 * burst damage and applies it through the combat service.
 */
using System.Collections;
using SYSALIN.Game.Player;
using SYSALIN.Space.SpaceObjects;
using FMODUnity;
using Gameplay.Damage;
using Photon.Pun;
using SYSALIN.Network;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class EVAShootingController : ShootingEnemyController
    {
        public const string SHAKE_ID = "EVAfire";

        [SerializeField]
        public float pauseBeforeOpeningFire;

        [SerializeField]
        public float startDamage;
        [SerializeField]
        public float damageIncreasePerBurst;

        [SerializeField]
        public float chanceShotsHit = 70f;

        [SerializeField]
        public int shotsInBurst;

        [SerializeField]
        public DamageType DamageType;
        
        /// <summary>
        /// Each burst start subtracts one frame's deltaTime from this value; while it is still
        /// above 0, the burst is dropped before its pause.
        /// </summary>
        public float _startFireCooldown;
        /// <summary>
        /// Set to startDamage in Awake and in OnEVAThreatLifted, and raised by
        /// damageIncreasePerBurst after each full burst, before the damage is sent. With
        /// startDamage 10 and damageIncreasePerBurst 5, the first burst deals 15 and the second
        /// deals 20.
        /// </summary>
        public float _currentBurstDamage;
        /// <summary>
        /// True from the drone event until FixedUpdate fires the follow-up burst; while it is set,
        /// further drone events are ignored.
        /// </summary>
        public bool _engagingEvaPlayer;
        public Player.Player _evaTarget;

        #region Methods

        #region Base
        public override void Awake()
        {
            base.Awake();

            this._currentBurstDamage = this.startDamage;
        }

        public override void Start()
        {
            base.Start();
            
            // When a child with this name exists, it replaces projectileRef, so the base
            // SpawnProjectile spawns that child for each shot.
            var par = transform.Find("EVAProjectilePar");
            if (par != null)
            {
                projectileRef.SetObject(par.gameObject);
            }

            FindObjectOfType<ModelEventBus>()?.OnDroneTargetingEVA?.Listen(OnDroneTargetingPlayer, _listeners);
        }
        #endregion Base


        public void OnDroneTargetingPlayer(IDrone drone, Player.Player player)
        {
            if (player == null || this._engagingEvaPlayer)
            {
                return;
            }
            
            this._engagingEvaPlayer = true;
            this._evaTarget = player;
            this.Fire(this._evaTarget);
        }

        public void OnEVAThreatLifted()
        {
            this._currentBurstDamage = this.startDamage;
            // Stops every coroutine on this component, including bursts still in their pause and
            // pending DamagePlayer runs; _engagingEvaPlayer and _evaTarget keep their values.
            this.StopAllCoroutines();
        }

        public override void FixedUpdate()
        {
            if (!this.NetHook.IsMasterClient)
            {
                return;
            }
            // nextAvailableTimeToShoot only advances when SpawnProjectile actually fires, so if it
            // has already passed when a drone event engages, the follow-up burst starts on the
            // next master FixedUpdate. The base FixedUpdate is not called, so this class never
            // fires at the nearest ship by itself.
            if (Time.time > this.nextAvailableTimeToShoot)
            {
                if (this._engagingEvaPlayer && this._evaTarget != null)
                {
                    this._engagingEvaPlayer = false;
                    this.Fire(this._evaTarget);
                }
            }
        }

        public void Fire(Player.Player evaTarget)
        {
            this.StartCoroutine(this.FireBurstAtLocation(evaTarget));
        }

        public IEnumerator FireBurstAtLocation(Player.Player target)
        {
            this._startFireCooldown -= Time.deltaTime;

            if (this._startFireCooldown > 0f)
            {
                yield break;
            }

            yield return new WaitForSeconds(this.pauseBeforeOpeningFire);
            
            float burstTime = this.CalculateTimeBurstStrikesPlayer(target);

            if (burstTime <= 0.0f)
            {
                yield break;
            }
            
            // Shots are spaced 0.025 s apart, so a burst of 5 shots takes 0.125 s.
            for (var i = 0; i < this.shotsInBurst; i++)
            {
                yield return new WaitForSeconds(0.025f);
                // fire
                this.SpawnProjectile(target);
            }
            
            this._currentBurstDamage += this.damageIncreasePerBurst;
            this.StartCoroutine(this.DamagePlayer(burstTime, target));
        }
        
        
        /// <summary>
        /// Where the engaged player will be in 0.3 s, from its position and speed; this
        /// shooter's own position while no player is engaged.
        /// </summary>
        public Vector3 CalculateAimingPrediction()
        {
            if (this._evaTarget == null)
            {
                return this.Position;
            }
            var body = this._evaTarget.Locomotion != null ? this._evaTarget.MainRigidbody : null;
            Vector3 velocity = body != null ? body.velocity : Vector3.zero;
            return this._evaTarget.transform.position + velocity * 0.3f;
        }

        public float CalculateTimeBurstStrikesPlayer(Player.Player evaTarget)
        {
            // The bearing runs from the PV object to the player's PawnCamera. Outside half the
            // cone angle, awayTime equals Time.time and the result is 0. Inside it, the result is
            // Time.time clamped to 0..1. With angle 60, a player 40 degrees off gives 0, and one
            // 10 degrees off gives 1 after the first second of play.
            Camera cam = evaTarget.PawnCamera;
            var direction = (cam.transform.position - PV.transform.position).normalized;
            float a = Vector3.Angle(this.transform.forward, direction);
            float awayTime = 0.0f;
            if (a >= this.angle / 2)
            {
                awayTime = Time.time;
            }
            float burstTime = Time.time - awayTime;
            
            return Mathf.Clamp(burstTime, 0f, 1f);
        }

        public IEnumerator DamagePlayer(float waitTime, Player.Player target)
        {
            if (target == null)
            {
                yield break;
            }

            // A player in a vehicle takes vehicle damage, otherwise EVA damage. waitTime is
            // carried inside DamageData and is not waited out here.
            var damageType = target.UsingVehicle ? DamageType.Vehicle : DamageType.EVA;
            var data = new DamageData("EVA", this._currentBurstDamage, damageType, waitTime);

            // The source returned by the combat service goes to the other clients with the
            // player's actorId, and the same data and source are handed to the target locally.
            var source = CombatService.Instance().EffectRequestDamage(data, target.PV);
            PV.RPC("NetworkDamagePlayer", RpcTarget.Others,
                new object[] {target.actorId, source});

            target.OnDamageDelayed(data, source);
        }

        [PunRPC]
        public void NetworkDamagePlayer(int playerId, float damage)
        {
        }

        public override Vector3 GetTargetVector(IOrbitObject target, Vector3 targetVelocity, in float defaultSpeed, out float correctedSpeed)
        {
            // correctedSpeed adds the target's full speed to the default; for a default of 200 and
            // a target moving at 30 it is 230. The aim is the offset to the target plus the unit
            // vector from PredictShipMovement over 0.3 s, normalized.
            correctedSpeed = defaultSpeed + targetVelocity.magnitude;
            return (target.Position - SpaceObject.Position + PredictShipMovement(target as ISpaceCraft, 0.3f)).normalized;
        }

        public override Vector3 GetTargetVelocity(IOrbitObject orbitObject)
        {
            return base.GetTargetVelocity(orbitObject);
        }

        public override bool IsTargetInAttackCone(IOrbitObject target)
        {
            // First the target must lie in front: the bearing's dot with forward must not be
            // negative. Then the angle between the target's velocity direction and forward, not
            // its bearing, must be under half the cone angle.
            var dir = (Position - target.Position).normalized;
            
            if (Vector3.Dot(-dir, transform.forward) < 0)
            {
                return false;
            }
            
            return Vector3.Angle(target.Velocity.normalized, transform.forward) < angle / 2;
        }
        #endregion Methods
    }
}
