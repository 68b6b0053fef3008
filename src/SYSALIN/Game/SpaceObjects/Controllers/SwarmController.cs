/*
 * Controls a swarm of drones. On the first physics step after the swarm is queued for spawn it
 * creates its drones; every step it flies each live drone forward, steers it toward its formation
 * slot, and periodically thinks, refreshing the drone set. A swarm allowed to hunt players outside
 * the ship offers itself to the EVA intercept module; once ordered, the owning client sends one
 * randomly chosen drone at the player until that drone dies or the player lies on the far side of
 * the swarm's port axis, then tells other clients the threat is over. Other clients learn the
 * target only through RPCs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Utils;
using ResourceAssets;
using UnityEngine;
using Random = UnityEngine.Random;
using Photon.Pun;
using SYSALIN.Network;
using Photon.Realtime;
using UnityEngine.Serialization;
using Debug = UnityEngine.Debug;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class SwarmController : NpcController<Swarm>
    {
        /// <summary>
        /// The think interval is drawn as a random fraction of y plus x, so between 16 and 32
        /// seconds.
        /// </summary>
        public static readonly Vector2 behavioralCh = new(16, 16);

        public float _nextThinkTime;
        public float _timeTime;

        [CloneStarObjectPicker]
        public CloneStarObjectRef droneRef;

        [FormerlySerializedAs("droneCount")][SerializeField] public int InitialDroneCount = 10;
        [SerializeField] public float droneSpeed = 5f;
        [FormerlySerializedAs("minDroneSpeedVariance")][SerializeField] public float MinDroneSpeedVariance = 0.8f;
        [FormerlySerializedAs("maxDroneSpeedVariance")][SerializeField] public float MaxDroneSpeedVariance = 1.2f;
        [SerializeField] public float soaring = 0.75f;

        [SerializeField] public int sparseness = 4;
        [SerializeField] public float sparsenessYLimit = 1f;

        [SerializeField] public float verticalWave = 1f;

        [SerializeField] public bool canEvaTarget;
        [SerializeField] public float evaInterceptSpeed = 8f;
        [SerializeField] public float evaTurnRate = 10f;


        // network variables that need to be networked //

        public IDrone _interceptDrone;
        public Player.Player _interceptPlayer;

        /// <summary>
        /// Inspector values copied onto the live tuning fields by UpdateReflectVariables.
        /// </summary>
        [SerializeField, Range(0f, 50f)] public int ReflectSparseness = 4;
        [SerializeField, Range(0f, 2f)] public float ReflectYSparsenessLimit = 0.75f;
        [SerializeField, Range(1f, 10f)] public float ReflectMinDroneSpeedVariance = 1.0f;
        [SerializeField, Range(1f, 10f)] public float ReflectMaxDroneSpeedVariance = 4.0f;
        [SerializeField, Range(0f, 5f)] public float ReflectTurnRate = 1.0f;

        public EditorButton RegenSwarm;

        public void FixedUpdate()
        {
            if (SpaceObject.State == NpcState.SpawnQueued)
            {
                // Switching the state off SpawnQueued first makes the swarm get created only once.
                SpaceObject.State = NpcState.Disabled;
                CreateSwarm();
            }

            DronesMove();
            DronesThink();

            if (canEvaTarget && _interceptPlayer == null)
                OfferForEVAIntercept();

            // Only the owner of the view drives the intercept; other clients hold the target only
            // for display.
            if (_interceptPlayer != null && photonView.IsMine)
            {
                UpdateEVAIntercept();
                if (_interceptDrone != null)
                    FlyDroneTowardsEVAPlayer(_interceptDrone, _interceptPlayer);
                BreakOffEVAAttack();
                // The target is cleared by BreakOffEVAAttack, so the lift notice goes out in the
                // same step.
                if (_interceptPlayer == null)
                    LiftEVATarget();
            }
        }

        /// <summary>
        /// A swarm that may hunt players outside the ship stays among the intercept module's
        /// swarms while it has no target (the module drops its swarms when nobody is outside);
        /// the module's checks start with the first such swarm.
        /// </summary>
        public void OfferForEVAIntercept()
        {
            var intercept = FindObjectOfType<SYSALIN.Client.EVAInterceptController>();
            if (intercept == null)
                return;

            intercept.interceptEVAModule.RegisterSwarm(SpaceObject);
            // A float.MaxValue result is taken to mean no attempt is scheduled, so one is set.
            if (intercept.interceptEVAModule.SecondsToNextAttempt() == float.MaxValue)
                intercept.interceptEVAModule.SetNextTimeToTarget();
        }

        /// <summary>
        /// The swarm has broken off its attack on a player outside the ship: the other clients,
        /// the swarm's EVA shooters and the intercept module hear of it.
        /// </summary>
        public void LiftEVATarget()
        {
            photonView.RPC(nameof(NetworkNotifyTargetLifted), RpcTarget.Others);
            foreach (var drone in SpaceObject.Drones)
            {
                // Null drones, and drones without a shooting controller, are skipped.
                drone?.EvaShootingController?.OnEVAThreatLifted();
            }
            FindObjectOfType<SYSALIN.Client.EVAInterceptController>()?.interceptEVAModule.EVAThreatLifted();
        }

        public void UpdateReflectVariables()
        {
            sparseness = ReflectSparseness;
            sparsenessYLimit = ReflectYSparsenessLimit;
            MinDroneSpeedVariance = ReflectMinDroneSpeedVariance;
            MaxDroneSpeedVariance = ReflectMaxDroneSpeedVariance;
            evaTurnRate = ReflectTurnRate;

            Debug.Log("Values Updated.");
        }

        public void InterceptPlayerRequest(Player.Player playerTarget)
        {
            // Only the first order is taken; later ones are logged and ignored until the target is
            // cleared.
            if (_interceptPlayer is null)
            {
                Debug.Log($"Swarm got intercept order for player {playerTarget.photonView.CreatorActorNr} ");
                _interceptPlayer = playerTarget;

                // Other clients receive the player's view ID and creator actor number, so they can
                // find the same player object.
                photonView.RPC(nameof(NetworkNotifyDroneTargeting), RpcTarget.Others, playerTarget.photonView.ViewID, playerTarget.photonView.CreatorActorNr);

                UpdateEVAIntercept();
                // A drone is picked at once, so the targeting publish has a drone to name when any
                // is alive.
                if (_interceptDrone != null)
                    FindObjectOfType<ModelEventBus>()?.OnDroneTargetingEVA?.Publish(_interceptDrone, playerTarget);
            }
            else
            {
                Debug.Log($"Swarm got Intercept order but there's already a player to intercept");
            }
        }

        [PunRPC]
        public void NetworkNotifyDroneTargeting(int droneViewId, int playerId)
        {
            // The first argument is the targeted player's view id, as InterceptPlayerRequest sends it.
            var player = PhotonView.Find(droneViewId).GetComponent<Player.PlayerViewController>().Player;

            _interceptPlayer = player;
        }

        [PunRPC]
        public void NetworkNotifyTargetLifted()
        {
            _interceptPlayer = null;
        }

        public override void Awake()
        {
            base.Awake();
            // Runs after the base Awake so that the swarm object points back at this controller.
            SpaceObject.Controller = this;
        }

        public override void Start()
        {
            // The selector receives the swarm's callbacks for trimming targets and for a target
            // being acquired.
            SpaceObject.TargetSelector = new AquiredTargetSelector(
                Root,
                SpaceObject.RemoveAllButFirstTarget,
                SpaceObject.onTargetAcquired
            );
            StatefullNpcImpulseJumper
                .Instance.Jumper.Delegate += OnNpcVoidJumpChanged;
        }

        public void OnNpcVoidJumpChanged(Gameplay.NPC.AI.VoidJumpInstanceData voidJumpInstanceData)
        {
            Debug.Log($"voidJumpInstanceData == [{voidJumpInstanceData}]");
        }

        public void CreateSwarm()
        {
            // Creation starts from an empty list; each drone made must be a Drone, or the cast
            // throws.
            SpaceObject.AllDrones.Clear();
            for (var i = 0; i < InitialDroneCount; i++)
            {
                IOrbitObject drone = SpaceObject.MakeElement(droneRef.CloneStarObject, droneSpeed);
                SpaceObject.AllDrones.Add((Drone)drone);
            }
        }

        /// <summary>
        /// Flies the live drones; the formation list is emptied on every think.
        /// </summary>
        public void DronesMove()
        {
            foreach (var drone in SpaceObject.Drones)
            {
                FlyDroneForwards(drone);

                OrientateDroneTowardsSwarmPosition(drone);
            }
        }

        public void DampVelocityToTargetSpeed(IDrone drone)
        {
            var distancePerSecond = drone.TargetSpeed * Time.fixedDeltaTime * SpaceObject.FrameOffsetWillBeDeprecated;
            var currentDistancePerSecond = drone.Rigidbody.velocity.magnitude;

            var currentVelocity = drone.Velocity;
            // The target magnitude averages the planned step distance and the current speed; for
            // example, 0.1 and 0.3 give 0.2, approached by a lerp factor of three times the fixed
            // step.
            var targetVelocity = drone.Velocity.normalized * ((distancePerSecond * 0.5f) + (currentDistancePerSecond * 0.5f));

            drone.Velocity = Vector3.Lerp(currentVelocity, targetVelocity, Time.fixedDeltaTime * 3);
        }

        public void FlyDroneForwards(IDrone drone)
        {
            // Velocity is overwritten every step, so a drone always flies along its current
            // facing.
            drone.Velocity = drone.transform.forward * drone.TargetSpeed * sceneRouteRunnerFixedTimestep;
        }

        public void OrientateDroneTowardsSwarmPosition(IDrone drone)
        {
            var relativePosition = Root.position - transform.position;
            var destination = SpaceObject.Oriented(relativePosition);

            var localEulerAngles = Vector3.zero; 
            localEulerAngles.x = destination[1];
            // Yaw is the swarm yaw plus the destination's x, plus sparseness times the slot x,
            // plus that slot x reduced by the step fraction; for example, sparseness 4, slot x 2
            // and step 0.02 add 8 plus 1.96.
            localEulerAngles.y = SpaceObject.Rotation.eulerAngles.y + destination.x + sparseness * drone.SwarmPosition.x +Mathf.Lerp(drone.SwarmPosition.x,0,Time.fixedDeltaTime * 1);
            localEulerAngles.z = 0;

            var q = Quaternion.Euler(localEulerAngles);
            // Turning by a fraction of the step each tick eases the drone toward its slot instead
            // of snapping it.
            drone.transform.localRotation = Quaternion.Slerp(drone.transform.localRotation, q, Time.fixedDeltaTime * 1);
        }

        public void DronesThink()
        {
            // The timer runs until the next think time, but a non-empty drone set skips the wait
            // and thinks at once.
            if (_timeTime < _nextThinkTime && !DroneDestroyed())
            {
                _timeTime += Time.fixedDeltaTime;
                return;
            }
            

            // A think time of exactly 999 is kept as it is; otherwise a new interval is drawn.
            if (_nextThinkTime != 999)
            {
                _nextThinkTime = Random.value * behavioralCh.y + behavioralCh.x;

                if (_nextThinkTime < 1)
                    _nextThinkTime *= 2;
            }
            _timeTime = 0;

            var targetAcquired = TargetAcquired();
            var droneDestroyed = DroneDestroyed();

            // The two checks are complements, so the inequality always holds and the state
            // refreshes on every think; a drone is passed only while the drone set is non-empty.
            if (targetAcquired != droneDestroyed)
                RefreshSwarmState(targetAcquired ? null : SpaceObject.LastDrone);
        }

        public void RefreshSwarmState(IOrbitObject latestDestroyedDrone)
        {
            SpaceObject.AllDrones.Clear();

            if (latestDestroyedDrone != null)
            {
                // The destroyed drone's structure is looked up through the orbit system and its
                // selectable selected, when every step of the lookup succeeds.
                var orbitObject =
                    ((OrbitSystem as EntityObject)?.FindSpaceObject(latestDestroyedDrone.Root.gameObject) as StructureSpaceObject)?.Selectable;
                orbitObject?.Select();
            }

            if (TargetAcquired())
            {
                header2.DebugUtility.LogGreen($"Target Acquired");

                foreach (var drone in SpaceObject.Droneset)
                {
                    drone.IsDestroyed = false;
                }

                SpaceObject.Droneset.Clear();
            }
            else
            {
                header2.DebugUtility.LogGreen($"Droneset Reduced");

                // Each think removes one entry from the drone set; for example, three entries are
                // gone after three thinks.
                var kvp = SpaceObject.Droneset.FirstOrDefault();
                SpaceObject.Droneset.Remove(kvp.Key);
            }
        }

        public void UpdateEVAIntercept()
        {
            if (_interceptDrone == null || ((IOrbitObject)_interceptDrone).IsDestroyed) //pick a new target drone if old one destroyed
            {
                // A new intercept drone is picked at random among the live drones (the formation
                // list is emptied on every think).
                if (SpaceObject.Drones.Count > 0)
                    _interceptDrone = SpaceObject.Drones[Random.Range(0, SpaceObject.Drones.Count)];
            }
        }

        public void BreakOffEVAAttack()
        {
            // Drone checks come first, so DroneShouldBreakAttack is reached only while an
            // intercept drone is alive.
            if (_interceptDrone == null || ((IOrbitObject)_interceptDrone).IsDestroyed || DroneShouldBreakAttack())
            {
                _interceptPlayer = null;
            }
        }

        /// <summary>
        /// Needs a non-null intercept player; the attack breaks once the player's mapped position
        /// has a positive x.
        /// </summary>
        public bool DroneShouldBreakAttack()
        {
            var relPort = SpaceObject.Port(_interceptPlayer.Root.position);
            if (relPort.x > 0)
                return true;
            else
                return false;
        }

        public bool TargetAcquired()
        {
            return SpaceObject.Droneset.Count == 0;
        }

        public bool DroneDestroyed()
        {
            return SpaceObject.Droneset.Count > 0;
        }

        public void FlyDroneTowardsEVAPlayer(IDrone drone, Player.Player evaTarget)
        {
            // Only the intercept drone chases the player; any other drone gets a zero offset.
            var target = drone == _interceptDrone ? evaTarget : null;
            var interceptPoint = target != null ? target.Rigidbody.position - drone.transform.position : Vector3.zero; //if player is null

            // The signed yaw gap between the swarm and its rigidbody is clamped to 5 degrees
            // either way; for example, 350 against 10 gives 20, which is cut to 5.
            var inverseEulerAngle = Mathf.DeltaAngle(SpaceObject.Rotation.eulerAngles.y, Rigidbody.rotation.eulerAngles.y);
            inverseEulerAngle = Mathf.Clamp(inverseEulerAngle, -5, 5);

            var localPoint = 
                Quaternion.Inverse(Quaternion.Euler(0, inverseEulerAngle, 0) * Quaternion.identity) 
                * interceptPoint;

            var demValue = 0.5f;
            // The node eases toward the local intercept point; a zero node normalizes to zero,
            // which stops the drone.
            drone.node = Vector3.Lerp(drone.node, localPoint, sceneRouteRunnerFixedTimestep * demValue);
            drone.Velocity = drone.node.normalized * evaInterceptSpeed; 
            drone.transform.LookAt(Root.position +Rigidbody.velocity + drone.node);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The swarm leaves the intercept module's list when it is destroyed.
            FindObjectOfType<SYSALIN.Client.EVAInterceptController>()?.interceptEVAModule.UnregisterSwarm(SpaceObject);
        }

        public override void OnMasterClientSwitched(Photon.Realtime.Player player)
        {
            base.OnMasterClientSwitched(player);
        }

        public override void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {
            base.OnPlayerLeftRoom(otherPlayer);
        }
    }
}
